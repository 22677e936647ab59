using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One toast of HintManagerPanel. SetShowString shows the text at the panel's centre, then it
/// rises and fades out over move_time seconds; is_move stays true until then, after which
/// HintManagerPanel hides it. addUpPositionY lifts a rising toast by its own height so that a
/// newer one shows beneath it.
/// </summary>
public class HintItemPanel : MonoBehaviour
{
	public Text show_text;
	private const float move_time = 2f;
	private const float move_distance = 100f;

	public bool is_move;

	private float passed_time;
	private float up_y;

	public void SetShowString(string _text)
	{
		show_text.text = _text;
		passed_time = 0f;
		up_y = 0f;
		is_move = true;
		Place();
	}

	public void addUpPositionY()
	{
		up_y += ((RectTransform)transform).rect.height;
		Place();
	}

	private void Update()
	{
		if (!is_move)
		{
			return;
		}
		passed_time += Time.deltaTime;
		if (passed_time >= move_time)
		{
			passed_time = move_time;
			is_move = false;
		}
		Place();
	}

	// Rises evenly; stays opaque for the first half, then fades to nothing.
	private void Place()
	{
		float t = passed_time / move_time;
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(pos.x, up_y + move_distance * t, pos.z);
		Color c = show_text.color;
		c.a = t < 0.5f ? 1f : (1f - t) * 2f;
		show_text.color = c;
	}
}
