/*
 * A pressable sprite button: pressing swaps to DownButton and sends the Action message to target
 * at once, and releasing restores UpButton.
 */
using UnityEngine;

public class ShotButtonScript : MonoBehaviour 
{
	public string Action;
    public GameObject target;

    SpriteRenderer SR;
    public Sprite DownButton;
    public Sprite UpButton;
	void Start () 
    {
        SR = GetComponent<SpriteRenderer>();
        SR.sprite = UpButton;
	}

	void Update () 
    {
	
	}

	void OnMouseDown ()
    {
        Debug.Log("ButtonPress");
        ButtonDown();
	}

	void OnMouseUp ()
    {
        ButtonUp();
	}

    void ButtonDown()
    {
        SR.sprite = DownButton;
        // Unity reports an error if no component on target has a method named Action.
        target.SendMessage (Action);
    }

    void ButtonUp()
    {
        SR.sprite = UpButton;
    }

}
