// Stand-in for NGUI's widgets: the members the scripts call.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float _alpha = 1;

	/// <summary>Kept within 0 to 1, as NGUI does.</summary>
	public float alpha { get { return _alpha; } set { _alpha = Mathf.Clamp01(value); } }
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UISprite : MonoBehaviour { }
