/*
 * Keeps a static instance set in Awake and swaps the hardware cursor between an arrow texture and
 * an aim texture.
 */
using UnityEngine;


public class CursorManager : MonoBehaviour 
{
	public static CursorManager instance;
	
	
	public Texture2D txArrow;
	public Texture2D txAim;
	public CursorMode cursorMode = CursorMode.Auto;
	public Vector2 hotSpotTopLeft = Vector2.zero;
	public Vector2 hotSpotCenter = Vector2.zero;
	
	void Awake()
	{
		instance = this;		
	}
	
	// Use this for initialization
	void Start () 
	{
		// Centers the aim hot spot on its texture, so a 32x32 image gives (16, 16); the arrow
		// keeps hotSpotTopLeft.
		hotSpotCenter = new Vector2(txAim.width * 0.5f, txAim.height * 0.5f);
		InitCursor();
	}
	
	
	
	//Update
	void Update () 
	{
	}
	
	void InitCursor()
	{
		SetCursorArrow();
	}
	
	public void SetCursorAim()
	{
		Cursor.SetCursor(txAim, hotSpotCenter, cursorMode);
	}
	
	public void SetCursorArrow()
	{
		Cursor.SetCursor(txArrow, hotSpotTopLeft, cursorMode);
	}
}
