/*
 * Keeps one object across scene loads that holds the best score. It reads the score from
 * PlayerPrefs on Awake, or stores the default when no score is saved yet, and writes it back when
 * it is matched or beaten. It also writes the sound flags, and prefKey supplies the key strings.
 */
using UnityEngine;

public class valueSave : MonoBehaviour
{
    public static valueSave instance;

    public int highestScore;
    public bool firstTime;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }   
        // getPref also runs in a duplicate, because Destroy takes effect at the end of the frame.
        getPref(); 
    }

    public static valueSave getInstance() { 
        return instance;
    }

    public void getPref()
    {
        if (PlayerPrefs.HasKey(prefKey.highestScore))
        {
            highestScore = PlayerPrefs.GetInt(prefKey.highestScore);
        }
        else
        {
            // On first run the field's current value is stored, so the key exists afterwards.
            PlayerPrefs.SetInt(prefKey.highestScore, highestScore);
        }
    }

    public void setPrefSound()
    {
        PlayerPrefs.SetInt(prefKey.musicOff, SoundControll.instance.musicOff ? 1 : 0);
        PlayerPrefs.SetInt(prefKey.soundOff, SoundControll.instance.effectOff ? 1 : 0);
    }

    public void setPref()
    {
        PlayerPrefs.SetInt(prefKey.highestScore, highestScore);
    }

    public void setPref(int score)
    {
        // Matching the best score also rewrites it.
        if (score >= highestScore)
        {
            highestScore = score;
            setPref();
        }
    }
}

public class prefKey
{
    public const string musicOff = "music";
    public const string soundOff = "sound";
    public const string highestScore = "highest_score";
}
