// Stand-in for the objective-marker plug-in (not its code): a marker that is shown or hidden,
// pulses its scale, or fades out and then hides.
using UnityEngine;

public class ObjectiveIndicator : MonoBehaviour
{
	public enum DrawMode { ScreenSpace, WorldSpace }
	public enum Position { Top, Bottom, Left, Right }

	public int canvasSortOrder;
	public bool hideOnScreen, hideOutofScreen;
	public Sprite onScreenSprite, outofScreenSprite;
	public Position outofScreenBaseOrientation;
	public DrawMode usedDrawMode;

	public bool isActive = true, isAnimating;
	public float scale = 1, alpha = 1;
	float animationTime;
	bool isFading;

	public void Activate() { isActive = true; alpha = 1; }
	public void Deactivate() { isActive = false; }
	public void StartScaleAnimation() { isAnimating = true; }
	public void StopScaleAnimation() { isAnimating = false; scale = 1; }
	public void DeactivateEndFadeOut() { isFading = true; }

	void Update()
	{
		if (isAnimating)
		{
			animationTime += Time.deltaTime;
			scale = 1 + 0.25f * Mathf.Clamp(animationTime % 1f < 0.5f ? animationTime % 1f : 1f - animationTime % 1f, 0, 0.5f) * 2;
		}
		if (isFading)
		{
			alpha -= Time.deltaTime;
			if (alpha <= 0) { isFading = false; alpha = 0; Deactivate(); }
		}
	}
}
