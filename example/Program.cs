// Plays the Unity player's part: builds each scene's objects (there are no scene files here), runs the
// engine stand-in's frames and passes on the player's input, one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

Engine.scenes["Main"] = () =>
{
    Menu<Buttons>();
    foreach (var (sprite, text) in new[] { ("play_btn", "start"), ("more_games_btn", "more") })
        Console.WriteLine($"{Localizator.GetSpriteValue(sprite)?.name}: {Localizator.GetTextValue(text)}");
};
Engine.scenes["Select"] = () =>
{
    new GameObject("lock");
    Menu<MenuSelect>().dial_ads = Hidden("dial_ads");
};
foreach (var (scene, finish) in new[] { ("Game1_1", "finish"), ("Game1_2", "finish3"), ("Game2_1", "finish_2"), ("Game2_2", "finish3") })
    Engine.scenes[scene] = () => Level(finish);

new GameObject("ads").AddComponent<ADS>();
SceneManager.LoadScene("Main");
// The first pass, with no command yet, runs the first frame.
for (string line = ""; !Engine.quit && line != null; line = Console.ReadLine())
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    Vector3 At() => new(Number(1), Number(2), 0);
    switch (words.FirstOrDefault())
    {
        case "click": // as a UI button's onClick would
            var target = Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<MonoBehaviour>())
                .FirstOrDefault(b => b?.GetType().GetMethod(words[1]) != null);
            target?.GetType().GetMethod(words[1]).Invoke(target, null);
            break;
        case "press":
            Input.pressed.Add(words[1]);
            Engine.Frame();
            break;
        case "mouse":
            Input.mousePosition = At();
            break;
        case "drag": // in steps shorter than half the ball, a frame a step
            Vector3 from = Input.mousePosition, way = At() + from * -1;
            int steps = (int)Math.Ceiling(Math.Max(Math.Abs(way.x), Math.Abs(way.y)) / 0.25);
            Input.held.Add("Fire1");
            for (int i = 1; i <= steps; i++)
            {
                Input.mousePosition = from + way * ((float)i / steps);
                Engine.Frame();
            }
            Input.held.Remove("Fire1");
            break;
        case "wait":
            for (float t = 0; t < Number(1); t += Time.deltaTime) Engine.Frame();
            break;
    }
    Engine.Frame();
    Console.WriteLine(Engine.scene + ": " + string.Join(", ", Engine.objects.Where(o => o.activeSelf).Select(o => o.name + " " + o.transform.position)));
}

static T Menu<T>() where T : Component, new()
{
    var menu = new GameObject("menu");
    menu.AddComponent<AudioSource>();
    return menu.AddComponent<T>();
}

static GameObject Hidden(string name)
{
    var hidden = new GameObject(name);
    hidden.SetActive(false);
    return hidden;
}

static GameObject Box(string name, float x, float y)
{
    var box = new GameObject(name);
    box.transform.position = new Vector3(x, y, 0);
    box.AddComponent<SpriteRenderer>();
    return box;
}

// One layout for every level: the ball, a wall, a floating obstacle, the finish and the menu.
static void Level(string finish)
{
    var ball = Box("ball", 0, 0).AddComponent<Ball>();
    (ball.tutorial, ball._screame) = (Hidden("tutorial"), Hidden("scream"));
    Box("level", 3, 0);
    var floating = Box("level", -3, -2).AddComponent<BallFloat>();
    (floating.begin, floating.end, floating.speed, floating.tilt) = (new Vector3(-3, -2, 0), new Vector3(-3, 2, 0), 1, 5);
    Box(finish, 0, 4);
    Menu<MenuGame>();
}
