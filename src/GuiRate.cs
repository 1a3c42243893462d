/*
 * Turns touch input into yes/no presses on a revive prompt. Each touch phase goes to a handler
 * that raycasts from any camera named "GUI Camera". A press records the object it hits, a drag
 * clears that record once the finger leaves the object, and a release acts only when it lands on
 * the recorded object. Yes spends the revive coin cost, saves the store, revives the game and
 * destroys this prompt. No flags the video path and requests a rewarded ad. The component
 * registers with BxAds in Start and unregisters in OnDestroy.
 */
using UnityEngine;

public class GuiRate : MonoBehaviour, IBXListener {
    [SerializeField]
    private LayerMask Layer;
	private bool touched;
	/// <summary>
	/// Object hit when the touch began; null means there is no pending press.
	/// </summary>
	private GameObject _ObjectPressed;
	
	[SerializeField]
    GameObject _btn_Yes;	
	[SerializeField]
    GameObject _btn_No;

	private float _valorReviveCoins;
	//************************************************************************
	void Start () 
	{
		Game g = GameObject.Find("Game").GetComponent<Game>();

        BxAds.GetInstance().AddListener(this);
	}
    void OnDestroy()
    {
        BxAds.GetInstance().RemoveListener(this);
    }
	//************************************************************************
	void Update() 
	{
		leerTouch();
	}
	//************************************************************************
	void leerTouch()
    {
        // All touches are handled every frame in order, so with several fingers the last Began
        // overwrites _ObjectPressed. Stationary and Canceled phases do nothing, so a canceled
        // touch leaves _ObjectPressed set until the next press.
        foreach (Touch t in Input.touches)
        {
            // Only x and y are copied from the touch, and z stays 0.
            Vector3 posicionLocal = Vector3.zero;
            posicionLocal.x = t.position.x;
            posicionLocal.y = t.position.y;
          
            switch (t.phase)
            {
                case TouchPhase.Began:
                    OnPointerDown(posicionLocal);
                    break;
                case TouchPhase.Ended:
                    OnPointerUp(posicionLocal);
                    break;
                case TouchPhase.Moved:
                    OnPointer(posicionLocal);
                    break;
                default:
                    break;
          	}
        }    
	}
    //************************************************************************
	void OnPointerDown(Vector3 position)
	{
		touched = false;        
		_ObjectPressed = null;
        // If several cameras share the name, each one raycasts, and a later miss keeps an earlier
        // hit.
        Camera[] cams = Camera.allCameras;
        foreach ( Camera camera in cams )
        {
	        	if (camera.name == "GUI Camera")
	            {
                    Ray ray = camera.ScreenPointToRay(position);  
                    RaycastHit hit = new RaycastHit();
                    // The ray reaches only 10 units and only colliders in Layer.
                    bool result = Physics.Raycast(ray, out hit, 10.0f, Layer);
                    if (result)
                    {
                        _ObjectPressed = hit.transform.gameObject;
					}
	            }
        }  
	}
	//************************************************************************
	void OnPointerUp(Vector3 position)
	{
		touched = false;

        Camera[] cams = Camera.allCameras;
        foreach ( Camera camera in cams )
        {
	        	if (camera.name == "GUI Camera")
	            {
                    Ray ray = camera.ScreenPointToRay(position);  
                    RaycastHit hit = new RaycastHit();
                    bool result = Physics.Raycast(ray, out hit, 10.0f, Layer);
                    // The hit object is matched by reference against the pressed object, so
                    // releasing over a different button does nothing.
                    if (result && hit.transform.gameObject == _ObjectPressed)
                    {
                        GameObject go = hit.transform.gameObject;

                        // The button action fires on release over the button that the touch
                        // pressed.
                        if (go == _btn_No)
                        {
                            goNo();    
                        }
                        else if (go == _btn_Yes)
                        {
                            goYes();    
                        }
                        
					}
	            }
        }     
	}
	//************************************************************************
	void OnPointer(Vector3 position)
	{
        Camera[] cams = Camera.allCameras;
        foreach ( Camera camera in cams )
        {
	        	if (camera.name == "GUI Camera")
	            {
                    Ray ray = camera.ScreenPointToRay(position);  
                    RaycastHit hit = new RaycastHit();
                    // Unlike on press and release, this ray has no layer mask, and the match is by
                    // name rather than reference. A collider on any layer within 10 units can
                    // therefore clear the pending press.
                    bool result = Physics.Raycast(ray, out hit, 10.0f);
                    if (result)
                    {
                        GameObject go = hit.transform.gameObject;

                        if (_ObjectPressed != null)
                        {
                            if (go.name != _ObjectPressed.name)
                            {
                                _ObjectPressed = null;
                            }
                        }
					}
                    else if (_ObjectPressed != null)
                    {
                        _ObjectPressed = null;
                    }
	            }
		}    	
	}

    private void goYes()
    {
        // The coin stock drops by the game's revive cost and is saved before the revive is
        // applied.
        Market.Store.Instance.FindCoin().Stock -= GameObject.Find("Game").GetComponent<Game>().getCoinsToRevive();
        Market.Store.Instance.Save();

        GameObject.Find("Game").GetComponent<Game>().setRevive();
        // Destroying the object runs OnDestroy, which removes this listener from BxAds.
        Destroy(gameObject);
    }

	private void goNo()
	{
        GameObject.Find("Game").GetComponent<Game>().setVioVideo(true);
        BxAds.GetInstance().SetAdReward(666);
        // This prompt stays in place here, because none of the callbacks below act when the ad
        // closes.
        BxAds.GetInstance().ShowRewardedAd("revive");
    }
    #region AdMobCallbacks
    /// <summary>
    /// These bodies are empty and exist to satisfy IBXListener.
    /// </summary>
    public void onAdLoadClosed()
    {

    }
    public void onAdWinClosed() 
    {

    }
    public void onAdLoseClosed() 
    {

    }
    public void onAdExitClosed() 
    {
    }
    public void onAdRewardedClosed() 
    {

    }

    #endregion
}
