/*
 * Strips emoji from a sibling InputField as the user types, by rewriting the text whenever
 * Util.ContainEmoji reports a match.
 */
using UnityEngine;
using LuaFramework;
using UnityEngine.UI;

public class FixInputField:MonoBehaviour
{
	InputField input;
	// Use this for initialization
	void Start()
	{
		input = GetComponent<InputField>();
		if (input == null)
		{
		  Util.LogError("can't find InputField");
		  return;
        }
        // Setting input.text here raises onValueChanged again with the cleaned string.
        input.onValueChanged.AddListener(str =>
        {
            if (Util.ContainEmoji(str))
            {
                input.text = Util.SubEmoji(str);
            }
        });
	}
}
