/*
 * Scrolls this renderer's main texture by an offset that grows with elapsed time on both axes.
 */
using UnityEngine;
 
public class ScrollUV : MonoBehaviour {
	
	
    public float scrollSpeed_X = 0.5f;
    public float scrollSpeed_Y = 0.5f;
	
    public void Main() {
      
    }
	
    public void Update() {
        // The offset comes from total time, not an accumulated sum, so after 4 seconds at 0.5 it
        // is 2.
        float offset_X = Time.time * scrollSpeed_X;
        float offset_Y = Time.time * scrollSpeed_Y;
        renderer.material.mainTextureOffset = new Vector2(offset_X, offset_Y);
    }
}
