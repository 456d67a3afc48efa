/*
 * Demo screen for the Tapjoy Connect plugin. Start connects and sends the first tap points,
 * featured app and display ad requests, and OnGUI draws a column of buttons that call the plugin
 * directly. Results arrive later, so each pending request has a querying flag and a status field.
 * OnGUI fetches each status every tenth frame and, on kSuccess, clears the flag and acts on the
 * result. Calling ResetTapPointsLabel after any tap points request starts that polling again.
 */
using UnityEngine;


public class TapjoyPluginSample : MonoBehaviour {
	
	public TapjoyPluginSample() : base() {
	   this.tapPointsLabel = string.Empty;
	   this.tapPointsstatus = TapjoyStatus.kNone;
	   this.earnedCurrencyStatus = TapjoyStatus.kNone;
	   this.featuredAppStatus = TapjoyStatus.kNone;
	   // Read once when the component is constructed, so the buttons stay centred on the screen
	   // width at that moment and do not follow later resolution changes.
	   this.centerx = Screen.width / 2;
	   this.centery = Screen.height / 2;
	   this.labelStyle = new GUIStyle();
	   this.spaceSize = 60;
	   this.buttonWidth = 300;
	   this.buttonHeight = 50;
	   this.fontSize = 20;
	}
    
	private static string AppID = "YOUR_TAPJOY_APP_ID";
	private static string AppSecretKey = "YOUR_TAPJOY_SECRET_KEY";
	
	private bool queryingTapPoints;
	
	private string tapPointsLabel;
	
	private TapjoyStatus tapPointsstatus;
	
	private bool queryingEarnedCurrency;
	
	private TapjoyStatus earnedCurrencyStatus;
	
	private bool queryingFeaturedApp;
	
	private TapjoyStatus featuredAppStatus;
	
	public virtual void Start() {
		this.labelStyle.alignment = TextAnchor.MiddleCenter;
		this.labelStyle.normal.textColor = Color.white;
		
		TapjoyConnectPlugin.RequestTapjoyConnect(AppID, AppSecretKey);
		
		TapjoyConnectPlugin.SetTransitionEffect(0);
		TapjoyConnectPlugin.SetUserDefinedColorWithIntValue(8421504);
		
		TapjoyConnectPlugin.GetTapPoints();
		// This flag starts polling the earned currency status, not tap points; tap points polling
		// is started by ResetTapPointsLabel at the end of Start.
		this.queryingEarnedCurrency = true;
		
		TapjoyConnectPlugin.GetFeaturedApp();
		this.queryingFeaturedApp = true;
	
		TapjoyConnectPlugin.GetDisplayAd();
		
		this.ResetTapPointsLabel();
	}
	
	public virtual void ResetTapPointsLabel() {
		this.tapPointsLabel = "Updating Tap Points...";
		this.queryingTapPoints = true;
		// Clearing a kSuccess left from an earlier request makes OnGUI wait for a fresh status
		// before it overwrites the label.
		this.tapPointsstatus = TapjoyStatus.kNone;
	}
	
	private int centerx;
	
	private int centery;
	
	private GUIStyle labelStyle;
	
	private int spaceSize;
	
	private int buttonWidth;
	
	private int buttonHeight;
	
	private int fontSize;
	
	public virtual void OnGUI() {
		// The layout runs top down from 100: the title, then buttons at 130, 190, 250, 310, 370
		// and 430, the tap points label at 450 and the last button at 570.
		int  ypos = 100;
		
		GUI.Label(new Rect(this.centerx - 200, ypos, 400, 25), "Tapjoy Connect Sample App", this.labelStyle);
		
		ypos = ypos + (this.fontSize + 10);
		
		if (GUI.Button(new Rect(this.centerx - (this.buttonWidth / 2), ypos, this.buttonWidth, this.buttonHeight), "Show Offers")) {
			TapjoyConnectPlugin.ShowOffers();
		}
		
		ypos = ypos + this.spaceSize;
		
		if (GUI.Button(new Rect(this.centerx - (this.buttonWidth / 2), ypos, this.buttonWidth, this.buttonHeight), "Refresh Display Ad")) {
			TapjoyConnectPlugin.RefreshDisplayAd();
		}
		
		ypos = ypos + this.spaceSize;
		
		if (GUI.Button(new Rect(this.centerx - (this.buttonWidth / 2), ypos, this.buttonWidth, this.buttonHeight), "Show Featured App")) {
			TapjoyConnectPlugin.ShowFeaturedAppFullScreenAd();
		}
		
		ypos = ypos + this.spaceSize;
		
		if (GUI.Button(new Rect(this.centerx - (this.buttonWidth / 2), ypos, this.buttonWidth, this.buttonHeight), "Get Tap Points")) {
			TapjoyConnectPlugin.GetTapPoints();
			this.ResetTapPointsLabel();
		}
		
		ypos = ypos + this.spaceSize;
		
		if (GUI.Button(new Rect(this.centerx - (this.buttonWidth / 2), ypos, this.buttonWidth, this.buttonHeight), "Spend Tap Points")) {
			TapjoyConnectPlugin.SpendTapPoints(1);
			this.ResetTapPointsLabel();
		}
		
		ypos = ypos + this.spaceSize;
		
		if (GUI.Button(new Rect(this.centerx - (this.buttonWidth / 2), ypos, this.buttonWidth, this.buttonHeight), "Award Tap Points")) {
			TapjoyConnectPlugin.AwardTapPoints(1);
			this.ResetTapPointsLabel();
		}
		
		ypos = ypos + this.fontSize;
		
		if (this.queryingTapPoints) {
			// OnGUI can run several times in one frame, once per GUI event, so on every tenth
			// frame the status may be fetched more than once.
			if (Time.frameCount % 10 == 0) {
				this.tapPointsstatus = (TapjoyStatus)TapjoyConnectPlugin.GetTapPointsStatus();
			}
			
			// Only kSuccess ends the polling; any other status keeps it running, and the label
			// keeps its waiting text.
			if (this.tapPointsstatus == TapjoyStatus.kSuccess) {
				this.queryingTapPoints = false;
				this.tapPointsLabel = "Tap Points:" + TapjoyConnectPlugin.QueryTapPoints();
			}
		}
		
		GUI.Label(new Rect(this.centerx - 200, ypos, 400, 150), this.tapPointsLabel, this.labelStyle);
		
		if (this.queryingEarnedCurrency) {
			if (Time.frameCount % 10 == 0) {
				this.earnedCurrencyStatus = (TapjoyStatus)TapjoyConnectPlugin.GetEarnedCurrencyStatus();
			}
			
			if (this.earnedCurrencyStatus == TapjoyStatus.kSuccess) {
				this.queryingEarnedCurrency = false;
				TapjoyConnectPlugin.ShowDefaultEarnedCurrencyAlert();
			}
		}
		
		if (this.queryingFeaturedApp) {
			if (Time.frameCount % 10 == 0) {
				this.featuredAppStatus = (TapjoyStatus)TapjoyConnectPlugin.GetFeaturedAppStatus();
			}
			
			if (this.featuredAppStatus == TapjoyStatus.kSuccess) {
				this.queryingFeaturedApp = false;
				TapjoyConnectPlugin.ShowFeaturedAppFullScreenAd();
			}
		}
		
		ypos = (int) (ypos + this.fontSize * (float)(6));
		
		if (GUI.Button(new Rect(this.centerx - (this.buttonWidth / 2), ypos, this.buttonWidth, this.buttonHeight), "Show Virtual Goods")) {
			TapjoyConnectPlugin.ShowVirtualGoods();
		}
	}
		
}
