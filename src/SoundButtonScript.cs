/*
 * A sound toggle whose state is kept in PlayerPrefs under SoundOn, which defaults to 1. Start
 * shows the saved state and passes it to MatchManager.SoundControl. A press flips SoundOn and
 * shows the down sprite, and the release saves the new state, shows its sprite and sends Action
 * with the new value.
 */
using UnityEngine;

public class SoundButtonScript : MonoBehaviour
{

    public string Action;
    public GameObject target;
    SpriteRenderer SR;
    public Sprite SoundBOn;
    public Sprite SoundBDown;
    public Sprite SoundBOff;

    public bool SoundOn;
    private MatchManager M;

    void Start()
    {
        SR = GetComponent<SpriteRenderer>();
        M = FindObjectOfType(typeof(MatchManager)) as MatchManager;
        // Any target set in the Inspector is replaced here by the MatchManager's object.
        target = M.gameObject;
        SoundOn = PlayerPrefs.GetInt("SoundOn", 1) == 1 ? true : false;
        if (SoundOn)
        {
            SR.sprite = SoundBOn;
            M.SoundControl(true);
        }
        else
        {
            SR.sprite = SoundBOff;
            M.SoundControl(false);
        }
        
    }

    void Update()
    {
    }

    void OnMouseDown()
    {
        SoundOn = !SoundOn;
        ButtonDown();
    }

    void OnMouseUp()
    {
        ButtonUp();
    }

    void ButtonDown()
    {
        SR.sprite = SoundBDown;
    }

    void ButtonUp()
    {

        if (SoundOn)
        {
            Debug.Log("SOUND IS 1");
            SR.sprite = SoundBOn;
            PlayerPrefs.SetInt("SoundOn",1);
        }
        else
        {
            Debug.Log("SOUND IS 0");
            SR.sprite = SoundBOff;
            PlayerPrefs.SetInt("SoundOn",0);
        }
        target.SendMessage(Action, SoundOn, SendMessageOptions.DontRequireReceiver);
    }

}
