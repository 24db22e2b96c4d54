/*
 * Runs the main menu. Start labels the music and sound buttons in the option panel from
 * SoundControll's current flags. OnClick maps button numbers 0 to 7 to loading scene 1, opening
 * the store page, showing or hiding the option and info panels, and toggling music or effects.
 * After each toggle both sound flags are saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class mainMenuControll : MonoBehaviour
{
    public GameObject option;
    public GameObject info;
    // Start is called before the first frame update
    void Start()
    {
        SoundControll.checkOnStart(0);
        // Labels name the action a press will take: with music off, the button reads "music on".
        if (SoundControll.instance.musicOff == true)
        {
            option.transform.GetChild(0).Find("btnMusic").Find("Text").GetComponent<Text>().text = "music on";
        }
        else
        {
            option.transform.GetChild(0).Find("btnMusic").Find("Text").GetComponent<Text>().text = "music off";
        }
        if (SoundControll.instance.effectOff == true)
        {
            option.transform.GetChild(0).Find("btnSound").Find("Text").GetComponent<Text>().text = "sound on";
        }
        else
        {
            option.transform.GetChild(0).Find("btnSound").Find("Text").GetComponent<Text>().text = "sound off";
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Each press plays effect 2 first; a num outside 0 to 7 only plays that sound.
    /// </summary>
    public void OnClick(int num)
    {
        SoundControll.playOneShotEffect(2);
        if (num == 0)
        {
            loadingScenes.instance.loadingScene(1);
        }
        if (num == 1)
        {
            Application.OpenURL("https://play.google.com/store/search?q=lorleren");
        }
        if (num == 2)
        {
            option.SetActive(true);
        }
        if (num == 3)
        {
            // A true result gets the same label that Start gives when musicOff is true.
            if (SoundControll.turnOnOffMusic() == true)
            {
                option.transform.GetChild(0).Find("btnMusic").Find("Text").GetComponent<Text>().text = "music on";
            }
            else
            {
                option.transform.GetChild(0).Find("btnMusic").Find("Text").GetComponent<Text>().text = "music off";
            }
            // Both flags are written to PlayerPrefs after the toggle, so the choice is kept for
            // the next start.
            valueSave.instance.setPrefSound();

        }
        if (num == 4)
        {
            if (SoundControll.turnOnOffEffect() == true)
            {
                option.transform.GetChild(0).Find("btnSound").Find("Text").GetComponent<Text>().text = "sound on";
            }
            else
            {
                option.transform.GetChild(0).Find("btnSound").Find("Text").GetComponent<Text>().text = "sound off";
            }
            valueSave.instance.setPrefSound();
        }
        if (num == 5)
        {
            option.SetActive(false);
        }
        if (num == 6)
        {
            info.SetActive(true);
        }
        if (num == 7)
        {
            info.SetActive(false);
        }
    }
}
