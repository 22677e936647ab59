/*
 * When editing ends, sends the field's text as a name to the Lua controller of whichever panel is
 * open, checking the feeding panel first, then empties the field.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaFramework;

public class InputCtrl : MonoBehaviour 
{
    private InputField nameInput;

    // Use this for initialization
    void Start () 
    {
        nameInput = transform.GetComponent<InputField>();
    }

    public void onEndEdit()
    {
        print(nameInput.text);
        if (GameObject.Find("AnimalFeedingPanel") != null)
        {
            LuaFramework.Util.CallMethod("AnimalFeedingCtrl", "ChangeNicknamee", nameInput.text);
        }
        else if (GameObject.Find("PlayerInfoMisPanel") != null)
        {
            LuaFramework.Util.CallMethod("PlayerInfoMisCtrl", "ChangePetName", nameInput.text);
        }
        // The field is emptied even when neither panel was found.
        nameInput.text = string.Empty;
    }
	
	// Update is called once per frame
	void Update ()
    {

	}
}
