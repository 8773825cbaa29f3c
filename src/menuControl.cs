/*
 * Runs the main menu as canvases and buttons. The options page leads to how-to-play and credits
 * pages, and an exit page asks for confirmation. Press handlers show one canvas and switch the
 * three main buttons off or back on, while Back and the Escape key step back one level. Mute
 * toggles the global AudioListener volume between 0 and 1, and StartGame loads the scene at build
 * index 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class menuControl : MonoBehaviour {
    public Button start;
    public Button options;
    public Button exit;
    public Button back;
    public Button mute;

    public Canvas optionsMenu;
    public Canvas howtoplayMenu;
    public Canvas creaditsMenu;
    public Canvas exitMenu;

    public Text muteText;

    // Use this for initialization
    void Start ()
    {
        // Each field is reassigned to the same-type component on its own object; all four pages
        // then start hidden so only the main buttons show.
        exitMenu = exitMenu.GetComponent<Canvas>();
        optionsMenu = optionsMenu.GetComponent<Canvas>();
        creaditsMenu = creaditsMenu.GetComponent<Canvas>();
        howtoplayMenu = howtoplayMenu.GetComponent<Canvas>();
        exitMenu.enabled = false;
        optionsMenu.enabled = false;
        creaditsMenu.enabled = false;
        howtoplayMenu.enabled = false;
        start = start.GetComponent<Button>();
        options = options.GetComponent<Button>();
        exit = exit.GetComponent<Button>();
        back = back.GetComponent<Button>();
        mute = mute.GetComponent<Button>();
        // The label names what the next press will do, so a volume already at 0 shows Unmute.
        if(AudioListener.volume == 0)
        {
            muteText.text = "Unmute";
        }
        else
        {
            muteText.text = "Mute";
        }
    }

    public void OptionsPress()
    {
        optionsMenu.enabled = true;
        start.enabled = false;
        options.enabled = false;
        exit.enabled = false;
    }

    public void MutePress()
    {
        // Only an exact volume of 1 counts as unmuted; any other value, such as 0.5, takes the
        // else branch and is set to 1.
        if(AudioListener.volume == 1)
        {
            muteText.text = "Unmute";
            AudioListener.volume = 0;
        }
        else
        {
            muteText.text = "Mute";
            AudioListener.volume = 1;
        }
        start.enabled = false;
        options.enabled = false;
        exit.enabled = false;
    }

    public void HowtoPlayPress()
    {
        optionsMenu.enabled = false;
        howtoplayMenu.enabled = true;
        start.enabled = false;
        options.enabled = false;
        exit.enabled = false;
    }

    public void CreaditsPress()
    {
        optionsMenu.enabled = false;
        creaditsMenu.enabled = true;
        start.enabled = false;
        options.enabled = false;
        exit.enabled = false;
    }

    public void BackPress()
    {
        // Sub-pages are checked before the options page, so Back from credits or how-to-play
        // returns to options rather than to the main buttons; with no page shown it does nothing.
        if (creaditsMenu.enabled)
        {
            optionsMenu.enabled = true;
            creaditsMenu.enabled = false;
        }
        else if (howtoplayMenu.enabled)
        {
            optionsMenu.enabled = true;
            howtoplayMenu.enabled = false;
        }
        else if (optionsMenu.enabled)
        {
            optionsMenu.enabled = false;
            start.enabled = true;
            options.enabled = true;
            exit.enabled = true;

        }

    }

    public void exitPress()
    {
        exitMenu.enabled = true;
        start.enabled = false;
        options.enabled = false;
        exit.enabled = false;
    }

    public void NoExit()
    {
        exitMenu.enabled = false;
        start.enabled = true;
        options.enabled = true;
        exit.enabled = true;
    }
    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Same order as BackPress, except the exit confirmation page also closes back to the
            // main buttons.
            if (creaditsMenu.enabled)
            {
                optionsMenu.enabled = true;
                creaditsMenu.enabled = false;
            }
            else if (howtoplayMenu.enabled)
            {
                optionsMenu.enabled = true;
                howtoplayMenu.enabled = false;
            }
            else if (exitMenu.enabled)
            {
                exitMenu.enabled = false;
                start.enabled = true;
                options.enabled = true;
                exit.enabled = true;
            }
            else if (optionsMenu.enabled)
            {
                optionsMenu.enabled = false;
                start.enabled = true;
                options.enabled = true;
                exit.enabled = true;

            }
        }
    }

    public void StartGame()
    {
        // The index refers to the build settings, so the scene order there decides which scene
        // starts.
        SceneManager.LoadScene(1);
    }

    public void YesExit()
    {
        Application.Quit();
    }
}
