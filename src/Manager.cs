/*
 * Spawns spheres at random positions, each carrying an ObjectiveIndicator set up from this
 * component's inspector fields. It keeps them in a list, so later calls can remove the newest one
 * or show, hide or animate every tracked indicator at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class Manager : MonoBehaviour 
{
	public Sprite onScreenSprite;
	public Sprite outOfScreenSprite;
	public ObjectiveIndicator.DrawMode mode;
	
	public int canvasSortOrder;
	
	/// <summary>
	/// Only indicators made by Generate are tracked, so the bulk calls never touch indicators added
	/// elsewhere.
	/// </summary>
	List<ObjectiveIndicator> indicatorsList = new List<ObjectiveIndicator>();
	
	public ObjectiveIndicator.Position startOrientation = ObjectiveIndicator.Position.Right;
	 
	public void Generate()
	{
		GameObject go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		// Each axis is drawn separately from -10 to 10, so spheres land inside a 20-unit cube
		// centred on the origin.
		go.transform.position = new Vector3(Random.Range(-10f,10f),Random.Range(-10f,10f), Random.Range(-10f,10f));
		
		ObjectiveIndicator io = go.AddComponent<ObjectiveIndicator>();
		io.canvasSortOrder = canvasSortOrder;
		
		// Both hide flags are false, so the indicator is drawn whether the target is on or off
		// screen.
		io.hideOnScreen = false;
		io.onScreenSprite = onScreenSprite;
		
		io.hideOutofScreen = false;
		io.outofScreenSprite = outOfScreenSprite;
		
		io.outofScreenBaseOrientation = startOrientation;
		
		io.usedDrawMode = mode;
		
		indicatorsList.Add(io);
	}
	
	public void Remove()
	{
		// Removal is last-in first-out, and an empty list makes this a no-op; destroying the
		// GameObject removes the sphere together with its indicator.
		if(indicatorsList.Count > 0)
		{
			ObjectiveIndicator io = indicatorsList[indicatorsList.Count-1];
			indicatorsList.Remove(io);
			Destroy(io.gameObject);
		}
	}
	
	public void ShowAll()
	{
		foreach(ObjectiveIndicator io in indicatorsList)
		{
			io.Activate();
		}
	}
	
	public void HideAll()
	{
		foreach(ObjectiveIndicator io in indicatorsList)
		{
			io.Deactivate();
		}
	}
	
	public void StartAnimateAll()
	{
		foreach(ObjectiveIndicator io in indicatorsList)
		{
			io.StartScaleAnimation();
		}
	}
	
	public void StopAnimateAll()
	{
		foreach(ObjectiveIndicator io in indicatorsList)
		{
			io.StopScaleAnimation();
		}
	}
}
