/// <summary>
/// Runs a 3D menu driven by a camera and clickable items, and holds the match setup stored in the
/// static GamePlayOptions and NetworkOptions. CameraActions reads the mouse in the macOS editor and
/// touches on every other platform. A short press or tap raycasts into the scene and calls
/// MenuItemScript.TouchUp on whatever was hit. A longer drag moves the camera to a neighbouring
/// MenuViewScript through the Translation coroutine. A two-finger pinch sends the camera to
/// FarPoint or brings it back. TouchUp acts on the item's action string: it writes those static
/// options and loads a level. For a client join, setServerNameAndLevel must already have filled the
/// server address, port and mode fields.
/// </summary>
[System.SerializableAttribute()]
public class CameraActions : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Passed to Translation as its speed in world units per second. A 16-unit move at the default
    /// of 8 takes 2 seconds.
    /// </summary>
    public float cameraSpeed;
    
    /// <summary>
    /// The view the camera is at, or is travelling to. Its connectedViews are indexed by swipe
    /// direction in the order of gesturesVectors, and a swipe replaces this field before the camera
    /// starts moving.
    /// </summary>
    public MenuViewScript currentView;
    
    public UnityEngine.Material materialSelected;
    
    public UnityEngine.Material materialNotSelected;
    
    /// <summary>
    /// Target of a pinch-in. A pinch-out returns to currentView.cameraPoint, not to wherever the
    /// camera was before.
    /// </summary>
    public UnityEngine.Transform FarPoint;
    
    /// <summary>
    /// fingerId of the single finger tracked for a tap or swipe, or -1 when no finger is tracked.
    /// While a finger is tracked, any other finger's Began is ignored.
    /// </summary>
    private int touchID;
    
    private UnityEngine.Transform lastLevelTransform;
    
    /// <summary>
    /// Screen position where the tracked finger touched down. It is compared with the release
    /// position to tell a tap from a swipe.
    /// </summary>
    private UnityEngine.Vector2 beganPoint;
    
    /// <summary>
    /// Screen-space unit directions in the order right, up, left, down. The index of the closest
    /// one is used directly as the index into currentView.connectedViews.
    /// </summary>
    private UnityEngine.Vector3[] gesturesVectors;
    
    /// <summary>
    /// Slot i holds the touch-down screen position of the finger whose id is in touchesID[i].
    /// </summary>
    private UnityEngine.Vector2[] startPositionsPair;
    
    /// <summary>
    /// Slot i holds the release position of the finger in touchesID[i]. The pinch compares these
    /// with startPositionsPair once both slots are free again.
    /// </summary>
    private UnityEngine.Vector2[] endPositionsPair;
    
    /// <summary>
    /// Finger ids of the two pinch slots, with -1 marking a free slot. A pinch is evaluated only
    /// when both slots have returned to -1.
    /// </summary>
    private int[] touchesID;
    
    /// <summary>
    /// True after a pinch-in has sent the camera to FarPoint. Each pinch direction fires only from
    /// the opposite state, so two pinch-ins in a row move the camera once.
    /// </summary>
    private bool inFarPoint;
    
    /// <summary>
    /// Mouse position at the last left-button press in the editor path, playing the role that
    /// beganPoint plays for touches.
    /// </summary>
    private UnityEngine.Vector2 _mouseDownPoint;
    
    /// <summary>
    /// touchID starts at -1 so the first Began touch is accepted. The arrays are built in Start, so
    /// Update depends on Start having run first.
    /// </summary>
    public CameraActions() {
        this.cameraSpeed = 8f;
        this.touchID = -1;
    }
    
    /// <summary>
    /// Starts from the transform's current position and yields on the inner coroutine, so this one
    /// finishes only after the move has ended.
    /// </summary>
    public virtual System.Collections.IEnumerator Translation(UnityEngine.Transform thisTransform, UnityEngine.Vector3 endPos, float value) {
        UnityEngine.Debug.Log("In Translation");
        yield return this.StartCoroutine_Auto(this.Translation(thisTransform, thisTransform.position, endPos, value));
    }
    
    /// <summary>
    /// Moves the transform from startPos to endPos over distance / value seconds, one step per
    /// frame. For example, a distance of 4 and a value of 8 give rate = 0.25 * 8 = 2, so t reaches
    /// 1 after half a second. With zero distance the rate is infinite: the first frame makes t
    /// infinite, and Lerp, which clamps t, places the object at endPos.
    /// </summary>
    public virtual System.Collections.IEnumerator Translation(UnityEngine.Transform thisTransform, UnityEngine.Vector3 startPos, UnityEngine.Vector3 endPos, float value) {
        float rate = (1f / UnityEngine.Vector3.Distance(startPos, endPos)) * value;
        float t = 0;
        for (; (t < 1f); ) {
            // The last step can push t past 1. Lerp clamps t, so the position still lands on
            // endPos.
            t = (t + (UnityEngine.Time.deltaTime * rate));
            thisTransform.position = UnityEngine.Vector3.Lerp(startPos, endPos, t);
            yield return null;
        }
        // The loop only ends with t at 1 or more. The final snap writes this component's own
        // transform, which is the transform passed in by every caller here.
        if ((t >= 1f)) {
            this.transform.position = endPos;
        }
    }
    
    /// <summary>
    /// The four directions must stay in the same order as the views in
    /// MenuViewScript.connectedViews. Reordering them would send a swipe to the wrong neighbour.
    /// </summary>
    public virtual void Start() {
        this.gesturesVectors = ((UnityEngine.Vector3[])(new UnityScript.Lang.Array(4).ToBuiltin(typeof(UnityEngine.Vector3))));
        this.gesturesVectors[0] = new UnityEngine.Vector3(1f, 0f, 0f);
        this.gesturesVectors[1] = new UnityEngine.Vector3(0f, 1f, 0f);
        this.gesturesVectors[2] = new UnityEngine.Vector3(-1f, 0f, 0f);
        this.gesturesVectors[3] = new UnityEngine.Vector3(0f, -1f, 0f);
        this.startPositionsPair = ((UnityEngine.Vector2[])(new UnityScript.Lang.Array(2).ToBuiltin(typeof(UnityEngine.Vector2))));
        this.startPositionsPair[0] = UnityEngine.Vector2.zero;
        this.startPositionsPair[1] = UnityEngine.Vector2.zero;
        this.endPositionsPair = ((UnityEngine.Vector2[])(new UnityScript.Lang.Array(2).ToBuiltin(typeof(UnityEngine.Vector2))));
        this.endPositionsPair[0] = UnityEngine.Vector2.zero;
        this.endPositionsPair[1] = UnityEngine.Vector2.zero;
        // -1 marks both pinch slots as free, so the first two fingers that touch down fill slots 0
        // and 1.
        this.touchesID = ((int[])(new UnityScript.Lang.Array(2).ToBuiltin(typeof(int))));
        this.touchesID[0] = -1;
        this.touchesID[1] = -1;
        this.inFarPoint = false;
    }
    
    /// <summary>
    /// Reads mouse input only in the macOS editor and touch input on every other platform. The two
    /// blocks test the platform in opposite ways, so exactly one of them runs each frame.
    /// </summary>
    public virtual void Update() {
        int touchCount = UnityEngine.Input.touchCount;
        UnityEngine.Touch touch = default(UnityEngine.Touch);
        UnityEngine.Ray ray = default(UnityEngine.Ray);
        UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
        MenuItemScript item_script = null;
        if ((UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor)) {
            UnityEngine.Vector2 _mousePoint = ((UnityEngine.Vector2)(UnityEngine.Input.mousePosition));
            if (UnityEngine.Input.GetMouseButtonDown(0)) {
                this._mouseDownPoint = _mousePoint;
            }
            if (UnityEngine.Input.GetMouseButtonUp(0)) {
                // A release less than 50 screen pixels from the press counts as a click. For
                // example, press at (100,100) and release at (130,120) is a 36-pixel move, so it
                // is a click; a 120-pixel drag is a swipe.
                if (((_mousePoint - this._mouseDownPoint).magnitude < 50)) {
                    ray = this.camera.ScreenPointToRay(((UnityEngine.Vector3)(_mousePoint)));
                    if (UnityEngine.Physics.Raycast(ray, out hit)) {
                        // Takes the MenuItemScript on whichever collider the ray hits first and
                        // calls its TouchUp.
                        item_script = ((MenuItemScript)(hit.transform.gameObject.GetComponent(typeof(MenuItemScript))));
                        item_script.TouchUp();
                    }
                }
                else {
                    UnityEngine.Vector3 pos_delta = new UnityEngine.Vector3((_mousePoint.x - this._mouseDownPoint.x), (_mousePoint.y - this._mouseDownPoint.y), 0);
                    // Picks the direction with the smallest angle to the drag. A drag of (100,30)
                    // is about 16.7° from right and 73.3° from up, so index 0. A perfect diagonal
                    // such as (100,100) ties at 45°, and the strict < keeps the lower index.
                    int min_id = 0;
                    float min_value = UnityEngine.Mathf.Abs(UnityEngine.Vector3.Angle(pos_delta, this.gesturesVectors[0]));
                    for (int i = 1; (i < UnityScript.Lang.Extensions.get_length(this.gesturesVectors)); i = (i + 1)) {
                        float angle = UnityEngine.Mathf.Abs(UnityEngine.Vector3.Angle(pos_delta, this.gesturesVectors[i]));
                        if ((angle < min_value)) {
                            min_value = angle;
                            min_id = i;
                        }
                    }
                    // A null entry means no neighbour lies in that direction. currentView changes
                    // first so the move targets the new view's cameraPoint.
                    if ((this.currentView.connectedViews[min_id] != null)) {
                        this.currentView = this.currentView.connectedViews[min_id];
                        this.StartCoroutine_Auto(this.Translation(this.transform, this.currentView.cameraPoint.position, this.cameraSpeed));
                    }
                    else {
                        UnityEngine.Debug.Log("NO CONNECTED VIEW");
                    }
                }
            }
        }
        if ((UnityEngine.Application.platform != UnityEngine.RuntimePlatform.OSXEditor)) {
            switch (touchCount) {
                case 1:
                    // Only touch 0 is read. The ray is built from the touch's current position,
                    // which on Ended is the release point.
                    touch = UnityEngine.Input.GetTouch(0);
                    ray = this.camera.ScreenPointToRay(((UnityEngine.Vector3)(touch.position)));
                    if ((touch.phase == UnityEngine.TouchPhase.Began)) {
                        // A new finger is adopted only when none is tracked, so a second Began
                        // while one finger is down is ignored.
                        if ((this.touchID == -1)) {
                            this.touchID = touch.fingerId;
                            this.beganPoint = touch.position;
                        }
                    }
                    if ((touch.phase == UnityEngine.TouchPhase.Ended)) {
                        // The Ended of a finger other than the tracked one is ignored. That
                        // finger's lift neither taps nor swipes.
                        if ((this.touchID == touch.fingerId)) {
                            this.touchID = -1;
                            UnityEngine.Vector2 release_pos = touch.position;
                            UnityEngine.Vector3 delta = new UnityEngine.Vector3((release_pos.x - this.beganPoint.x), (release_pos.y - this.beganPoint.y), 0);
                            // Same 50-pixel tap threshold as the mouse path, measured from
                            // beganPoint to the release position.
                            if ((delta.magnitude < 50)) {
                                if (UnityEngine.Physics.Raycast(ray, out hit)) {
                                    UnityEngine.Debug.Log("Catch it!!!");
                                    item_script = ((MenuItemScript)(hit.transform.gameObject.GetComponent(typeof(MenuItemScript))));
                                    item_script.TouchUp();
                                }
                            }
                            else {
                                // Same nearest-direction choice as the mouse path: lowest angle
                                // wins, and ties keep the lower index.
                                int min_id = 0;
                                float min_value = UnityEngine.Mathf.Abs(UnityEngine.Vector3.Angle(delta, this.gesturesVectors[0]));
                                for (int i = 1; (i < UnityScript.Lang.Extensions.get_length(this.gesturesVectors)); i = (i + 1)) {
                                    float angle = UnityEngine.Mathf.Abs(UnityEngine.Vector3.Angle(delta, this.gesturesVectors[i]));
                                    if ((angle < min_value)) {
                                        min_value = angle;
                                        min_id = i;
                                    }
                                }
                                if ((this.currentView.connectedViews[min_id] != null)) {
                                    this.currentView = this.currentView.connectedViews[min_id];
                                    this.StartCoroutine_Auto(this.Translation(this.transform, this.currentView.cameraPoint.position, this.cameraSpeed));
                                }
                                else {
                                    UnityEngine.Debug.Log("NO CONNECTED VIEW");
                                }
                            }
                        }
                    }
                    break;
                case 2:
                    // Both touches are examined each frame. The slot each finger takes is fixed by
                    // which slot was free when it began. A finger that came down alone, followed
                    // by the one-finger gesture, takes its slot where it is when the second comes.
                    for (int i = 0; (i < 2); i = (i + 1)) {
                        touch = UnityEngine.Input.GetTouch(i);
                        ray = this.camera.ScreenPointToRay(((UnityEngine.Vector3)(touch.position)));
                        // Besides new touches, the finger carried over from the one-finger case is
                        // admitted. touchID is reset at the end of this case, so that finger is
                        // admitted only on the first two-finger frame. If both slots are already
                        // full, the touch falls through to the end checks.
                        if ((touch.phase == UnityEngine.TouchPhase.Began) || (touch.fingerId == this.touchID)) {
                            if (((this.touchesID[0] == -1) 
                                        || (this.touchesID[1] == -1))) {
                                if ((this.touchesID[0] == -1)) {
                                    this.startPositionsPair[0] = touch.position;
                                    this.touchesID[0] = touch.fingerId;
                                }
                                else {
                                    this.startPositionsPair[1] = touch.position;
                                    this.touchesID[1] = touch.fingerId;
                                }
                                // Skips the Ended check, so a touch that begins and ends in the
                                // same frame only takes a slot.
                                continue;
                            }
                        }
                        // Only a finger that holds a slot can end the pinch. Its release position
                        // is stored and its slot is freed.
                        if ((touch.phase == UnityEngine.TouchPhase.Ended)) {
                            if (((this.touchesID[0] == touch.fingerId) 
                                        || (this.touchesID[1] == touch.fingerId))) {
                                if ((this.touchesID[0] == touch.fingerId)) {
                                    this.endPositionsPair[0] = touch.position;
                                    this.touchesID[0] = -1;
                                }
                                else {
                                    this.endPositionsPair[1] = touch.position;
                                    this.touchesID[1] = -1;
                                }
                                // The other finger ends the pinch where it is now, as it lifts
                                // later in a one-finger frame, which this case does not see.
                                UnityEngine.Touch other = UnityEngine.Input.GetTouch(1 - i);
                                // Each check compares against the slot ids as they stand after the
                                // first finger's slot was freed, so only the other finger's own
                                // slot can match here.
                                if ((this.touchesID[0] == other.fingerId)) {
                                    this.endPositionsPair[0] = other.position;
                                    this.touchesID[0] = -1;
                                }
                                if ((this.touchesID[1] == other.fingerId)) {
                                    this.endPositionsPair[1] = other.position;
                                    this.touchesID[1] = -1;
                                }
                                // Both slots are free only when both fingers held slots. The pinch
                                // is then judged by the change in distance between the two
                                // fingers.
                                if (((this.touchesID[0] == -1) 
                                            && (this.touchesID[1] == -1))) {
                                    float startDist = UnityEngine.Vector2.Distance(this.startPositionsPair[0], this.startPositionsPair[1]);
                                    float endDist = UnityEngine.Vector2.Distance(this.endPositionsPair[0], this.endPositionsPair[1]);
                                    // Pinch-in: for example, fingers 200 pixels apart at start and
                                    // 80 at end give 120 > 5, so the camera goes to FarPoint. A
                                    // change of 5 pixels or less in either direction does nothing.
                                    if ((((startDist - endDist) 
                                                > 5) 
                                                && (this.inFarPoint == false))) {
                                        this.StartCoroutine_Auto(this.Translation(this.transform, this.FarPoint.position, this.cameraSpeed));
                                        this.inFarPoint = true;
                                    }
                                    else {
                                        // Pinch-out, for example from 80 to 200 pixels, returns
                                        // from FarPoint to the current view. It does nothing if
                                        // the camera is not at FarPoint.
                                        if ((((endDist - startDist) 
                                                    > 5) 
                                                    && this.inFarPoint)) {
                                            this.StartCoroutine_Auto(this.Translation(this.transform, this.currentView.cameraPoint.position, this.cameraSpeed));
                                            this.inFarPoint = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // A second finger ends the one-finger gesture, so its lift is no tap or swipe.
                    this.touchID = -1;
                    break;
            }
        }
    }
    
    public virtual void Main() {
    }
}
/// <summary>
/// A menu item's settings, filled in the Inspector or, for a joinable game, by
/// setServerNameAndLevel. TouchUp turns the action string into changes to the static options and a
/// level load.
/// </summary>
[System.SerializableAttribute()]
public class MenuItemScript : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject bonusPrefab;
    
    /// <summary>
    /// Scene name given to LoadLevel or LoadLevelAsync. For an announced game it comes from field 2
    /// of the message.
    /// </summary>
    public string levelToLoad;
    
    /// <summary>
    /// Copied into GamePlayOptions.currentMaximumPlayers by the three server-start actions. Set
    /// from field 6 of an announcement.
    /// </summary>
    public int maxAllowedPlayersAmount;
    
    /// <summary>
    /// Selects the branch in TouchUp. A value matching no case does nothing, and TouchUp returns
    /// null.
    /// </summary>
    public string action;
    
    public string server_name;
    
    public string server_ip;
    
    public int server_port;
    
    /// <summary>
    /// Parsed from field 10 of a server announcement.
    /// </summary>
    public float minimumSupportingVersion;
    
    /// <summary>
    /// Set by setServerNameAndLevel. At most one of this and isNetTeamDeathmatch is true;
    /// start_client reads both to pick the game mode.
    /// </summary>
    public bool isNetDominationGame;
    
    public bool isNetTeamDeathmatch;
    
    public bool isCampaignView;
    
    /// <summary>
    /// The match limits FragsAmount, DominationPoints and TimeAmount reach GamePlayOptions through
    /// SetupBotsParametrs. The parser zeroes whichever of the first two does not apply to the
    /// announced mode.
    /// </summary>
    public int FragsAmount;
    
    public float DominationPoints;
    
    public float TimeAmount;
    
    /// <summary>
    /// The easy, medium and hard bot counts are added into currentPlayersAmount. redBotsInLevel is
    /// only passed through and is not part of that sum.
    /// </summary>
    public int easyBotsInLevel;
    
    public int mediumBotsInLevel;
    
    public int hardBotsInLevel;
    
    public int redBotsInLevel;
    
    /// <summary>
    /// The array reference itself is handed to GamePlayOptions, so later edits to the array are
    /// seen there too.
    /// </summary>
    public string[] botsNames;
    
    public bool isActive;
    
    public int campaignLevelNumber;
    
    /// <summary>
    /// Chooses LoadLevelAsync over LoadLevel in the three local load actions. It is set to true in
    /// the constructor and not changed in this class. The server and client actions always load
    /// asynchronously.
    /// </summary>
    private bool isAsync;
    
    public MenuItemScript() {
        this.isActive = true;
        this.isAsync = true;
    }
    
    /// <summary>
    /// Reads a newline-separated announcement: field 1 is the IP, 2 the level, 3 the mode, 4 the
    /// time, 5 the frag or point limit, 6 the player limit, 7 the port, 8 the name and 10 the
    /// version. Fields 0 and 9 are not read. At least 11 fields are needed because index 10 is
    /// read. The port is checked before any field is assigned, so a rejected message leaves the
    /// item unchanged.
    /// </summary>
    public virtual void setServerNameAndLevel(string serverMessage) {
        // "\n"[0] is the newline char, so the message is split on that single character.
        string[] fields = serverMessage.Split("\n"[0]);
        int port = 0;
        // For example, a message whose field 7 is "70000", or "abc", fails here and nothing is
        // assigned. A message of 10 lines fails on length before the port is parsed.
        if (((fields.Length < 11) 
                    || (!int.TryParse(fields[7], out port) 
                    || ((port < 0) 
                    || (port > 65535))))) {
            UnityEngine.Debug.Log("In setServerNameAndLevel malformed server message ignored");
            return;
        }
        // The split array is wrapped in a UnityScript Array and read by index. Each entry is cast
        // back to string.
        UnityScript.Lang.Array servInfo = ((UnityScript.Lang.Array)(fields));
        string tmpName = null;
        tmpName = ((string)(servInfo[1]));
        this.server_ip = tmpName;
        tmpName = ((string)(servInfo[2]));
        this.levelToLoad = ((string)(servInfo[2]));
        UnityEngine.Debug.Log(("In setServerNameAndLevel levelToLoad=" + this.levelToLoad));
        tmpName = ((string)(servInfo[3]));
        // Field 5 means domination points for "DomGame" and a frag count for any other mode. A
        // game announced again in another mode keeps nothing of the last one's mode or limit.
        if ((tmpName == "DomGame")) {
            this.isNetDominationGame = true;
            this.isNetTeamDeathmatch = false;
            tmpName = ((string)(servInfo[5]));
            this.DominationPoints = UnityScript.Lang.UnityBuiltins.parseInt(tmpName);
            this.FragsAmount = 0;
        }
        else {
            if ((tmpName == "TeamGame")) {
                this.isNetTeamDeathmatch = true;
                this.isNetDominationGame = false;
                tmpName = ((string)(servInfo[5]));
                this.FragsAmount = UnityScript.Lang.UnityBuiltins.parseInt(tmpName);
                this.DominationPoints = 0;
            }
            else {
                this.isNetDominationGame = false;
                this.isNetTeamDeathmatch = false;
                tmpName = ((string)(servInfo[5]));
                this.FragsAmount = UnityScript.Lang.UnityBuiltins.parseInt(tmpName);
                this.DominationPoints = 0;
            }
        }
        tmpName = ((string)(servInfo[4]));
        this.TimeAmount = UnityScript.Lang.UnityBuiltins.parseInt(tmpName);
        tmpName = ((string)(servInfo[6]));
        this.maxAllowedPlayersAmount = UnityScript.Lang.UnityBuiltins.parseInt(tmpName);
        tmpName = ((string)(servInfo[7]));
        // Uses the port already checked above, not a fresh parse of field 7, so only a value in
        // 0–65535 can be stored.
        this.server_port = port;
        tmpName = ((string)(servInfo[8]));
        this.server_name = tmpName;
        tmpName = ((string)(servInfo[10]));
        this.minimumSupportingVersion = UnityScript.Lang.UnityBuiltins.parseFloat(tmpName);
        UnityEngine.Debug.Log(("End of setServerNameAndLevel maxAllowedPlayersAmount =" + this.maxAllowedPlayersAmount));
    }
    
    /// <summary>
    /// Copies the time, frag and domination limits out of GamePlayOptions, so it must run after
    /// SetupBotsParametrs. Every caller here keeps that order. Both team player counts start at
    /// zero.
    /// </summary>
    public virtual void InitializeNetVariables() {
        NetworkOptions.redPlayers = 0;
        NetworkOptions.bluePlayers = 0;
        NetworkOptions.gameTimeAmount = GamePlayOptions.gameTimeAmount;
        NetworkOptions.countOfFragsToEndLevel = GamePlayOptions.countOfFragsToEndLevel;
        NetworkOptions.targetDominationPoints = GamePlayOptions.targetDominationPoints;
    }
    
    /// <summary>
    /// Marks a campaign game, records which campaign level was chosen and resets the running points
    /// to 0.
    /// </summary>
    public virtual void SetupCampaigh() {
        GamePlayOptions.isCampaignGame = true;
        GamePlayOptions.currentCampaignLevelNumber = this.campaignLevelNumber;
        GamePlayOptions.currentGamePoints = 0;
    }
    
    /// <summary>
    /// Counts the local player on top of the bots. For example, 2 easy, 1 medium and 0 hard give 2
    /// + 1 + 0 + 1 = 4 players.
    /// </summary>
    public virtual void SetupBotsParametrs() {
        GamePlayOptions.easyBotsInLevel = this.easyBotsInLevel;
        GamePlayOptions.mediumBotsInLevel = this.mediumBotsInLevel;
        GamePlayOptions.hardBotsInLevel = this.hardBotsInLevel;
        GamePlayOptions.botsNamesInLevel = this.botsNames;
        GamePlayOptions.redBotsInLevel = this.redBotsInLevel;
        GamePlayOptions.currentPlayersAmount = (((this.easyBotsInLevel + this.mediumBotsInLevel) 
                    + this.hardBotsInLevel) 
                    + 1);
        GamePlayOptions.gameTimeAmount = this.TimeAmount;
        GamePlayOptions.countOfFragsToEndLevel = this.FragsAmount;
        GamePlayOptions.targetDominationPoints = this.DominationPoints;
    }
    
    /// <summary>
    /// Turns off sending for group 0 and pauses the network message queue before the level loads,
    /// and tags network ids with NetworkOptions.lastLevelPrefix. Nothing in this class turns either
    /// back on.
    /// </summary>
    public virtual void SetupWarmUp() {
        UnityEngine.Network.SetSendingEnabled(0, false);
        UnityEngine.Network.isMessageQueueRunning = false;
        UnityEngine.Network.SetLevelPrefix(NetworkOptions.lastLevelPrefix);
        UnityEngine.Debug.Log(((("Loading level " + this.levelToLoad) 
                        + " with prefix ") 
                        + NetworkOptions.lastLevelPrefix));
        NetworkOptions.isNetworkGame = true;
    }
    
    /// <summary>
    /// Returns the AsyncOperation of a level load when one was started asynchronously. It returns
    /// null for the arrow actions, a synchronous load and any unknown action.
    /// </summary>
    public virtual UnityEngine.AsyncOperation TouchUp() {
        UnityEngine.AsyncOperation asyncLoad = null;
        MenuViewScript parentView;
        LookForServer raknetInstance = null;
        switch (this.action) {
            case "leftArrow":
                // Relies on the item's parent carrying a MenuViewScript. -1 and +1 move one page
                // back or forward.
                parentView = ((MenuViewScript)(this.transform.parent.gameObject.GetComponent(typeof(MenuViewScript))));
                parentView.changePageTo(-1);
                break;
            case "rightArrow":
                parentView = ((MenuViewScript)(this.transform.parent.gameObject.GetComponent(typeof(MenuViewScript))));
                parentView.changePageTo(1);
                break;
            case "loadTeamLevel":
                // Enlarges the item by 5% in x and y as feedback, for example a scale of 1 becomes
                // 1.05. z is unchanged, and each press enlarges it again.
                UnityEngine.Vector3 tmp1 = this.transform.localScale;
                tmp1.x = this.transform.localScale.x * 1.05f;
                this.transform.localScale = tmp1;
                UnityEngine.Vector3 tmp2 = this.transform.localScale;
                tmp2.y = this.transform.localScale.y * 1.05f;
                this.transform.localScale = tmp2;
                if (this.isCampaignView) {
                    this.SetupCampaigh();
                }
                else {
                    GamePlayOptions.isCampaignGame = false;
                }
                // A local game clears both network flags before the bot setup and before the level
                // loads.
                NetworkOptions.inWarmUp = false;
                NetworkOptions.isNetworkGame = false;
                this.SetupBotsParametrs();
                // The local branches check the found LookForServer before closing its client. The
                // server and client branches below call closeClient directly.
                raknetInstance = ((LookForServer)(UnityEngine.Object.FindObjectOfType(typeof(LookForServer))));
                if (raknetInstance) {
                    raknetInstance.closeClient();
                }
                GamePlayOptions.currentBonusPrefab = this.bonusPrefab;
                GamePlayOptions.isDominationGame = false;
                GamePlayOptions.isTeamDeathmatch = true;
                if (this.isAsync) {
                    asyncLoad = UnityEngine.Application.LoadLevelAsync(this.levelToLoad);
                }
                else {
                    UnityEngine.Application.LoadLevel(this.levelToLoad);
                }
                break;
            case "loadDominationLevel":
                UnityEngine.Vector3 tmp3 = this.transform.localScale;
                tmp3.x = this.transform.localScale.x * 1.05f;
                this.transform.localScale = tmp3;
                UnityEngine.Vector3 tmp4 = this.transform.localScale;
                tmp4.y = this.transform.localScale.y * 1.05f;
                this.transform.localScale = tmp4;
                if (this.isCampaignView) {
                    this.SetupCampaigh();
                }
                else {
                    GamePlayOptions.isCampaignGame = false;
                }
                NetworkOptions.inWarmUp = false;
                NetworkOptions.isNetworkGame = false;
                this.SetupBotsParametrs();
                raknetInstance = ((LookForServer)(UnityEngine.Object.FindObjectOfType(typeof(LookForServer))));
                if (raknetInstance) {
                    raknetInstance.closeClient();
                }
                GamePlayOptions.currentBonusPrefab = this.bonusPrefab;
                GamePlayOptions.isDominationGame = true;
                GamePlayOptions.isTeamDeathmatch = false;
                if (this.isAsync) {
                    asyncLoad = UnityEngine.Application.LoadLevelAsync(this.levelToLoad);
                }
                else {
                    UnityEngine.Application.LoadLevel(this.levelToLoad);
                }
                break;
            case "loadLevel":
                UnityEngine.Vector3 tmp5 = this.transform.localScale;
                tmp5.x = this.transform.localScale.x * 1.05f;
                this.transform.localScale = tmp5;
                UnityEngine.Vector3 tmp6 = this.transform.localScale;
                tmp6.y = this.transform.localScale.y * 1.05f;
                this.transform.localScale = tmp6;
                if (this.isCampaignView) {
                    this.SetupCampaigh();
                }
                else {
                    GamePlayOptions.isCampaignGame = false;
                }
                UnityEngine.Debug.Log("PlayersAmount = " + GamePlayOptions.currentPlayersAmount);
                NetworkOptions.inWarmUp = false;
                NetworkOptions.isNetworkGame = false;
                this.SetupBotsParametrs();
                raknetInstance = ((LookForServer)(UnityEngine.Object.FindObjectOfType(typeof(LookForServer))));
                if (raknetInstance) {
                    raknetInstance.closeClient();
                }
                GamePlayOptions.currentBonusPrefab = this.bonusPrefab;
                GamePlayOptions.isDominationGame = false;
                GamePlayOptions.isTeamDeathmatch = false;
                if (this.isAsync) {
                    asyncLoad = UnityEngine.Application.LoadLevelAsync(this.levelToLoad);
                }
                else {
                    UnityEngine.Application.LoadLevel(this.levelToLoad);
                }
                break;
            // Order matters: SetupBotsParametrs fills GamePlayOptions, InitializeNetVariables
            // copies its limits, and NetGamePlayersCount is read from the player count that
            // SetupBotsParametrs just computed.
            case "start_server":
                GamePlayOptions.isCampaignGame = false;
                GamePlayOptions.currentGamePoints = 0;
                this.SetupBotsParametrs();
                this.InitializeNetVariables();
                this.SetupWarmUp();
                NetworkOptions.NetGamePlayersCount = GamePlayOptions.currentPlayersAmount;
                NetworkOptions.amIServer = true;
                // Stored with a leading newline, the same separator setServerNameAndLevel splits
                // on.
                NetworkOptions.serverLevelName = ("\n" + this.levelToLoad);
                raknetInstance = ((LookForServer)(UnityEngine.Object.FindObjectOfType(typeof(LookForServer))));
                raknetInstance.closeClient();
                GamePlayOptions.currentMaximumPlayers = this.maxAllowedPlayersAmount;
                GamePlayOptions.isDominationGame = false;
                NetworkOptions.isDominationGame = false;
                GamePlayOptions.isTeamDeathmatch = false;
                NetworkOptions.isTeamDeathmatch = false;
                asyncLoad = UnityEngine.Application.LoadLevelAsync(this.levelToLoad);
                break;
            // Same steps as start_server, except that domination is switched on in both
            // GamePlayOptions and NetworkOptions.
            case "start_server_domination":
                GamePlayOptions.isCampaignGame = false;
                GamePlayOptions.currentGamePoints = 0;
                this.SetupBotsParametrs();
                this.InitializeNetVariables();
                this.SetupWarmUp();
                NetworkOptions.NetGamePlayersCount = GamePlayOptions.currentPlayersAmount;
                NetworkOptions.amIServer = true;
                NetworkOptions.serverLevelName = ("\n" + this.levelToLoad);
                UnityEngine.Debug.Log(("NetworkOptions.serverLevelName = " + this.levelToLoad));
                raknetInstance = ((LookForServer)(UnityEngine.Object.FindObjectOfType(typeof(LookForServer))));
                raknetInstance.closeClient();
                GamePlayOptions.currentMaximumPlayers = this.maxAllowedPlayersAmount;
                GamePlayOptions.isDominationGame = true;
                NetworkOptions.isDominationGame = true;
                GamePlayOptions.isTeamDeathmatch = false;
                NetworkOptions.isTeamDeathmatch = false;
                asyncLoad = UnityEngine.Application.LoadLevelAsync(this.levelToLoad);
                break;
            // Same steps as start_server, except that team deathmatch is switched on in both
            // option sets.
            case "start_server_team":
                GamePlayOptions.isCampaignGame = false;
                GamePlayOptions.currentGamePoints = 0;
                this.SetupBotsParametrs();
                this.InitializeNetVariables();
                this.SetupWarmUp();
                NetworkOptions.NetGamePlayersCount = GamePlayOptions.currentPlayersAmount;
                NetworkOptions.amIServer = true;
                NetworkOptions.serverLevelName = ("\n" + this.levelToLoad);
                raknetInstance = ((LookForServer)(UnityEngine.Object.FindObjectOfType(typeof(LookForServer))));
                raknetInstance.closeClient();
                GamePlayOptions.currentMaximumPlayers = this.maxAllowedPlayersAmount;
                GamePlayOptions.isDominationGame = false;
                NetworkOptions.isDominationGame = false;
                GamePlayOptions.isTeamDeathmatch = true;
                NetworkOptions.isTeamDeathmatch = true;
                asyncLoad = UnityEngine.Application.LoadLevelAsync(this.levelToLoad);
                break;
            // Joins using server_ip and server_port, which only setServerNameAndLevel fills.
            // Unlike the server actions, it sets neither currentMaximumPlayers nor
            // NetGamePlayersCount.
            case "start_client":
                GamePlayOptions.isCampaignGame = false;
                GamePlayOptions.currentGamePoints = 0;
                NetworkOptions.amIServer = false;
                NetworkOptions.serverName = this.server_ip;
                NetworkOptions.emptyPortNumber = this.server_port;
                this.SetupBotsParametrs();
                this.InitializeNetVariables();
                this.SetupWarmUp();
                raknetInstance = ((LookForServer)(UnityEngine.Object.FindObjectOfType(typeof(LookForServer))));
                raknetInstance.closeClient();
                // Domination is checked first. With neither flag set, both mode flags are cleared
                // in both option sets.
                if (this.isNetDominationGame) {
                    GamePlayOptions.isDominationGame = true;
                    NetworkOptions.isDominationGame = true;
                    GamePlayOptions.isTeamDeathmatch = false;
                    NetworkOptions.isTeamDeathmatch = false;
                }
                else {
                    if (this.isNetTeamDeathmatch) {
                        GamePlayOptions.isDominationGame = false;
                        NetworkOptions.isDominationGame = false;
                        GamePlayOptions.isTeamDeathmatch = true;
                        NetworkOptions.isTeamDeathmatch = true;
                    }
                    else {
                        GamePlayOptions.isDominationGame = false;
                        NetworkOptions.isDominationGame = false;
                        GamePlayOptions.isTeamDeathmatch = false;
                        NetworkOptions.isTeamDeathmatch = false;
                    }
                }
                asyncLoad = UnityEngine.Application.LoadLevelAsync(this.levelToLoad);
                break;
        }
        return asyncLoad;
    }
    
    public virtual void Main() {
    }
}
