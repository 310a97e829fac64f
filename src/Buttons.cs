/*
 * Main menu: picks Russian or English from the system language, shows an ad before opening Select,
 * opens a store page, and quits on Cancel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Buttons : MonoBehaviour
{
    private AudioSource aud;

    void Awake()
    {
        // Set in Awake so that scripts reading Localizator in their own Start already get the
        // chosen language.
        Localizator.activeLanguage = Application.systemLanguage != SystemLanguage.Russian ? Language.En : Language.Ru;
    }

    // Use this for initialization
    void Start ()
    {
        Localizator.activeLanguage = Application.systemLanguage != SystemLanguage.Russian ? Language.En : Language.Ru;
        aud = GetComponent<AudioSource>();
    }

    public void onClickStart()
    {
        aud.Play();
        FindObjectOfType<ADS>().Show();
        SceneManager.LoadScene("Select");
    }

    public void onClickMoreGames()
    {
        aud.Play();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Dorsano");
    }

    void LateUpdate()
    {
        if (Input.GetButtonDown("Cancel"))
        {
            Application.Quit();
        }
    }
}
