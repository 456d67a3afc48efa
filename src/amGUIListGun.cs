/*
 * Drives a scrollable two-column grid of store cells and a confirmation panel, all drawn into one
 * nine-quad mesh, and shares purchase state with other code through PlayerPrefs keys. Touch input
 * goes through Press, then Move while dragging, then Release. Release either flings the list
 * toward a whole row or, on a tap, hit-tests one of four quadrants to pick a cell or answer the
 * panel. Render animates the fling with a cubic ease and handles the mouse wheel, UpdateMesh lays
 * out the six visible cells from _value, and Update draws the panel quads and sets its three
 * labels. The keys surebox, boxbank, errorbank, VisualButtons and textnomoney are shared state:
 * Release writes most of them and Update reads them back.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class amGUIListGun : amGUIElement
{
    [HideInInspector]
    public STORE store;

    public int VisualButtons;

    /// <summary>
    /// Number of scroll positions. It is set in Init from frameCount or the elementFrame length, or
    /// by a negative SendMsg value. UpdateMesh clamps _value to elementCount - 1.
    /// </summary>
    public int elementCount;

    /// <summary>
    /// Only 0, 7, 10 and 11 map to an offsetAdd (0, 8, 12, 14); any other value leaves offsetAdd as
    /// it was. A nonnegative SendMsg value also has it subtracted.
    /// </summary>
    public int elementOffset;

    /// <summary>
    /// Used as elementCount instead of the elementFrame length when elementID is 157.
    /// </summary>
    public int frameCount;

    /// <summary>
    /// Texture row of each item: UpdateMesh takes the floor of elementFrame[index] and multiplies
    /// it by frameRect.height to find that cell's source y.
    /// </summary>
    public int[] elementFrame;

    /// <summary>
    /// Added to the scroll position to turn a visible row into an index into elementFrame and the
    /// STORE arrays.
    /// </summary>
    public int offsetAdd;

    /// <summary>
    /// Pixel source rectangle of one cell in the material's texture. Its height is the stride
    /// between texture rows, and it seeds the panel and button source rects in Update.
    /// </summary>
    public Rect frameRect;

    /// <summary>
    /// Scroll position in rows: the integer part is the top visible row, and the fraction is how
    /// far that row has slid out of view.
    /// </summary>
    public float _value;

    /// <summary>
    /// Tapped cell, stored as _value + offsetAdd plus a marker: .2 left column, .4 right column,
    /// with 1 more for the lower row. It is saved in the 'value' pref and later passed to
    /// ClickStore.
    /// </summary>
    public float pressedvalue;

    /// <summary>
    /// Index of the last tapped cell into STORE._nomoney and STORE.purchasemoney; it stays set
    /// after the panel closes.
    /// </summary>
    public int keymoney = 0;

    /// <summary>
    /// Read in Init only to decide whether 'mapquick' keeps 32 or is reset.
    /// </summary>
    public int mapq;

    public int mapw;

    /// <summary>
    /// Three labels, all set by Update: [0] panel message, [1] left button text, [2] right button
    /// text.
    /// </summary>
    public amGUILabel[] lables;

    public bool _initializing;

    public bool _canBuy;

    public bool _buying;

    public Type boxbank = typeof(int);

    public int stopbuying;

    public string errorstrings;

    /// <summary>
    /// Tint of the left panel button; Render sets it yellow while a finger is held over it with the
    /// panel open.
    /// </summary>
    public Color frameRectColor8;

    /// <summary>
    /// Tint of the right panel button, driven the same way as frameRectColor8.
    /// </summary>
    public Color frameRectColor9;

    public bool LockBack = false;

    public float timer;

    /// <summary>
    /// 0 while the confirmation panel is closed and 1 while it is open. It is mirrored to the
    /// 'surebox' pref and reloaded from it in Update.
    /// </summary>
    public int sureboxnumber = 0;

    public bool[] purchasemoney = STORE.purchasemoney;

    /// <summary>
    /// Finger that owns the current gesture, or -1 for none. Press accepts a new touch only at -1,
    /// and Render treats any value above -1 as a held button.
    /// </summary>
    private int _LachedFinger = -1;

    /// <summary>
    /// Holds the scroll position at touch-down while dragging, then the whole-row target that the
    /// ease in Render settles on.
    /// </summary>
    private float _startValue;

    /// <summary>
    /// Deceleration used both for the fling distance (v*v/friction/4) and for the ease duration
    /// (|v|/friction).
    /// </summary>
    private float _friction = 30f;

    /// <summary>
    /// Coefficients a and b from GetCoef3 for the running ease.
    /// </summary>
    private float[] _coef;

    /// <summary>
    /// Time left in the current ease; zero means no animation is running.
    /// </summary>
    private float _deltaTime;

    /// <summary>
    /// Set once a drag passes 6 px vertically, so Release treats the gesture as a fling instead of
    /// a tap.
    /// </summary>
    private bool _moveFlag;

    private Mesh _mesh;

    /// <summary>
    /// Nine quads of four vertices each. Slots 0, 4, 8, 12, 16 and 20 hold the six list cells
    /// written by UpdateMesh, and slots 24, 28 and 32 hold the panel and its two buttons written by
    /// Update.
    /// </summary>
    private Vector3[] _vertices = new Vector3[36];

    private Color[] _colors = new Color[36];

    private Vector2[] _uv = new Vector2[36];

    /// <summary>
    /// Six indices per quad for the same nine quads.
    /// </summary>
    private int[] _triangles = new int[54];

    /// <summary>
    /// Texture x offsets (0 or 256) chosen in UpdateMesh: movex/movex2 for the top row,
    /// movex3/movex4 for the middle row and movex5/movex6 for the bottom row.
    /// </summary>
    private int movex = 0;

    private int movex2 = 0;

    private int movex3 = 0;

    private int movex4 = 0;

    private int movex5 = 0;

    private int movex6 = 0;

    /// <summary>
    /// Sets elementCount before base.Init, then creates the mesh before SetMesh so _mesh exists
    /// when handed over. It blanks the labels, keeps 'mapquick' and 'mapwifi' at 32 or resets them
    /// to 2 and -1, and puts the panel and bank prefs into the closed, idle state.
    /// </summary>
    public override void Init(amGUIManager manager, Vector2 leftUpPosition, float depth, int layer)
    {
        amGUIListGun aMGUIListGun = this;
        if (this.elementID == 157)
        {
            this.elementCount = this.frameCount;
        }
        else
        {
            this.elementCount = Extensions.get_length(this.elementFrame);
        }
        base.Init(manager, leftUpPosition, depth, layer);
        aMGUIListGun.InitMesh();
        base.SetMesh(this._mesh);
        this.lables[0].SetText(string.Empty);
        this.lables[1].SetText(string.Empty);
        this.lables[2].SetText(string.Empty);
        // Both values are read before being overwritten, so a stored 32 survives and anything else
        // is replaced.
        this.mapq = PlayerPrefs.GetInt("mapquick");
        this.mapw = PlayerPrefs.GetInt("mapwifi");
        PlayerPrefs.SetInt("BankVisual", 0);
        bool flag3 = this.mapq == 32;
        if (flag3)
        {
            PlayerPrefs.SetInt("mapquick", 32);
        }
        else
        {
            PlayerPrefs.SetInt("mapquick", 2);
        }
        bool flag4 = this.mapw == 32;
        if (flag4)
        {
            PlayerPrefs.SetInt("mapwifi", 32);
        }
        else
        {
            PlayerPrefs.SetInt("mapwifi", -1);
        }
        PlayerPrefs.SetInt("surebox", 0);
        // keymoney is never negative here, so Sure also writes 'pvalue'. The closing Bank(-1, 0)
        // sets 'numbermoney' to -1 and 'boxbank' to 0.
        aMGUIListGun.Sure((float)aMGUIListGun.keymoney, 0);
        PlayerPrefs.SetInt("BankVisual", 0);
        PlayerPrefs.SetInt("stopbuying", 1);
        PlayerPrefs.SetInt("boxbank", 0);
        aMGUIListGun.Bank(-1, 0);
    }

    /// <summary>
    /// Repeats the reset of the panel and bank keys, so a start shows neither the confirmation
    /// panel nor a pending bank request.
    /// </summary>
    public override void Start()
    {
        amGUIListGun aMGUIListGun = this;
        PlayerPrefs.SetInt("surebox", 0);
        PlayerPrefs.SetInt("BankVisual", 0);
        PlayerPrefs.SetInt("stopbuying", 1);
        PlayerPrefs.SetInt("numbermoney", -1);
        PlayerPrefs.SetInt("boxbank", 0);
        aMGUIListGun.Sure((float)aMGUIListGun.keymoney, 0);
        aMGUIListGun.Bank(-1, 0);
    }

    /// <summary>
    /// Claims the gesture only when no finger is held, the touch lies inside rect and there is at
    /// least one element; otherwise it returns null. _startValue records the drag origin, and
    /// zeroing _deltaTime halts any running ease, so a touch catches the list mid-fling.
    /// </summary>
    public override amGUIElement Press(int fingerId, Vector2 startTouchPosition)
    {
        amGUIElement result;
        if (this._LachedFinger < 0 && this.rect.Contains(base.ConvertPosition(startTouchPosition)) && this.elementCount > 0)
        {
            this._startValue = this._value;
            this._LachedFinger = fingerId;
            this._deltaTime = 0f;
            // Buttons are shown unless a bank request is busy, meaning boxbank is 2 or 3, or
            // boxbank is 1 with errorbank 0.
            bool flag2 = PlayerPrefs.GetInt("boxbank") == 2 || PlayerPrefs.GetInt("boxbank") == 3 || (PlayerPrefs.GetInt("boxbank") == 1 && PlayerPrefs.GetInt("errorbank") == 0);
            if (!flag2)
            {
                PlayerPrefs.SetInt("VisualButtons", 1);
            }
            base.UpdateMesh();
            this._moveFlag = false;
            result = this;
        }
        else
        {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Ignored while the panel is open. Otherwise a vertical drag of more than 6 px starts
    /// scrolling, and every later Move follows the finger at 105 px per row: dragging up 210 px
    /// from _startValue 1 gives _value 3. Always returns true.
    /// </summary>
    public override bool Move(Vector2 position, Vector2 startPosition)
    {
        if (this.sureboxnumber != 1)
        {
            position = base.ConvertPosition(position);
            startPosition = base.ConvertPosition(startPosition);
            if (Mathf.Abs(startPosition.y - position.y) > 6f || this._moveFlag)
            {
                this._value = this._startValue + (startPosition.y - position.y) / 105f;
                // Clamped to elementCount here; UpdateMesh then tightens it to elementCount - 1.
                this._value = Mathf.Clamp(this._value, 0f, this.elementCount);
                base.UpdateMesh();
                this._moveFlag = true;
            }
        }
        return true;
    }

    /// <summary>
    /// Ends the gesture. A drag becomes a fling to a whole row. A tap is hit-tested against four
    /// quadrants of rect, split at 130 px down and 300 px across, and what a quadrant does depends
    /// on whether the confirmation panel is open.
    /// </summary>
    public override void Release(Vector2 position, Vector2 startPosition, Vector2 speed)
    {
        bool flag = true;
        amGUIListGun aMGUIListGun = this;
        position = base.ConvertPosition(position);
        startPosition = base.ConvertPosition(startPosition);
        // Freed first, so the next Press can claim a finger whichever branch runs below.
        this._LachedFinger = -1;
        if (this._moveFlag)
        {
            // The fling is skipped only when BankVisual and surebox are both 1.
            bool flag2 = PlayerPrefs.GetInt("BankVisual") != 1 || PlayerPrefs.GetInt("surebox") != 1;
            if (flag2)
            {
                this._value = this._startValue + (startPosition.y - position.y) / 105f;
                this._value = Mathf.Clamp(this._value, 0f, this.elementCount);
                // Velocity in rows, with the sign flipped so an upward swipe (speed.y below zero)
                // scrolls forward; capped at ±30.
                float velocity = -Mathf.Clamp(speed.y / 105f, -30f, 30f);
                // The target is the stopping distance v*v/friction/4 in the direction of v,
                // rounded to a row. For v = 12 that is 144/30/4 = 1.2, so from _value 3.4 the
                // target is round(4.6) = 5.
                this._startValue = Mathf.Round(this._value + velocity * velocity / this._friction / 4f * Mathf.Sign(velocity));
                this._startValue = Mathf.Clamp(this._startValue, 0f, this.elementCount - 1);
                // The ease starts at the current _value moving at v and ends at rest on the
                // target.
                this._coef = aMGUIListGun.GetCoef3(velocity, this._value - this._startValue);
            }
        }
        else
        {
            if (this.rect.Contains(position))
            {
                this.pressedvalue = 0f;
                // Same offsetAdd mapping as UpdateMesh, repeated because the tap is resolved
                // before the next UpdateMesh. elementOffset 11 does not set VisualButtons here.
                if (this.elementOffset == 0)
                {
                    this.offsetAdd = 0;
                    PlayerPrefs.SetInt("VisualButtons", 1);
                }
                else
                {
                    if (this.elementOffset == 7)
                    {
                        this.offsetAdd = 8;
                        PlayerPrefs.SetInt("VisualButtons", 1);
                    }
                    else
                    {
                        if (this.elementOffset == 10)
                        {
                            this.offsetAdd = 12;
                            PlayerPrefs.SetInt("VisualButtons", 1);
                        }
                        else
                        {
                            if (this.elementOffset == 11)
                            {
                                this.offsetAdd = 14;
                            }
                        }
                    }
                }
                // Shared per-cell flags. _gray cells are drawn gray and ignored on tap, _nomoney
                // cells set textnomoney to 1, and purchasemoney cells go to Bank instead of Sure.
                bool[] _gray = STORE._gray;
                bool[] _nomoney = STORE._nomoney;
                bool[] purchasemoney = STORE.purchasemoney;
                bool flag8 = this.elementOffset == 11;
                float item;
                float item2;
                float item3;
                float item4;
                // Indices for the _gray checks of the four tappable cells. The right column is 17
                // further on (40 when elementOffset is 11), and the lower row is 1 further on.
                if (flag8)
                {
                    item = this._value + (float)this.offsetAdd;
                    item2 = this._value + (float)this.offsetAdd + 40f;
                    item3 = this._value + (float)this.offsetAdd + 1f;
                    item4 = this._value + 1f + 40f + (float)this.offsetAdd;
                }
                else
                {
                    item = this._value + (float)this.offsetAdd;
                    item2 = this._value + (float)this.offsetAdd + 17f;
                    item3 = this._value + 1f + (float)this.offsetAdd;
                    item4 = this._value + 1f + (float)this.offsetAdd + 17f;
                }
                // Panel closed: the tap picks a cell.
                if (this.sureboxnumber == 0)
                {
                    // Top-left quadrant. A point exactly 130 px down or 300 px across matches none
                    // of the four strict tests.
                    if (position.y - this.rect.y < 130f && position.x - this.rect.x < 300f)
                    {
                        if (this._value < this.elementCount)
                        {
                            // Truncates the scroll position, so a tap at _value 2.7 with offsetAdd
                            // 8 selects cell 10.
                            this.keymoney = (int)(this._value + (float)this.offsetAdd);
                            bool flag12 = !_gray[(int)item];
                            if (flag12)
                            {
                                PlayerPrefs.SetInt("VisualButtons", 1);
                                // With _value 2 and offsetAdd 8 this stores 10.2.
                                this.pressedvalue = this._value + 0.2f + (float)this.offsetAdd;
                                PlayerPrefs.SetFloat("value", this.pressedvalue);
                                if (this.sureboxnumber == 0)
                                {
                                    this.sureboxnumber = 1;
                                }
                                PlayerPrefs.SetInt("surebox", this.sureboxnumber);
                                // A purchasemoney cell starts a bank request (boxbank 1,
                                // BankVisual 1, stopbuying 0). Any other cell only records the
                                // confirmation value through Sure.
                                bool flag14 = purchasemoney[this.keymoney];
                                if (flag14)
                                {
                                    Debug.Log(this.keymoney.ToString());
                                    PlayerPrefs.SetInt("numbermoney", this.keymoney);
                                    aMGUIListGun.Bank(this.keymoney, 1);
                                    PlayerPrefs.SetInt("BankVisual", 1);
                                    PlayerPrefs.SetInt("boxbank", 1);
                                    PlayerPrefs.SetInt("stopbuying", 0);
                                }
                                else
                                {
                                    aMGUIListGun.Sure((float)this.keymoney, this.sureboxnumber);
                                }
                                bool flag15 = _nomoney[this.keymoney] == flag;
                                if (flag15)
                                {
                                    PlayerPrefs.SetInt("textnomoney", 1);
                                    PlayerPrefs.SetInt("VisualButtons", 1);
                                }
                                else
                                {
                                    PlayerPrefs.SetInt("textnomoney", 0);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Top-right quadrant: the same steps for the cell 17 further on, with the
                        // .4 marker.
                        if (position.y - this.rect.y < 130f && position.x - this.rect.x > 300f)
                        {
                            if (this._value < this.elementCount)
                            {
                                this.keymoney = (int)(this._value + (float)this.offsetAdd + 17f);
                                bool flag18 = !_gray[(int)item2];
                                if (flag18)
                                {
                                    PlayerPrefs.SetInt("VisualButtons", 1);
                                    this.pressedvalue = 0f;
                                    this.pressedvalue = this._value + 0.4f + (float)this.offsetAdd;
                                    PlayerPrefs.SetFloat("value", this.pressedvalue);
                                    if (this.sureboxnumber == 0)
                                    {
                                        this.sureboxnumber = 1;
                                    }
                                    PlayerPrefs.SetInt("surebox", this.sureboxnumber);
                                    bool flag20 = purchasemoney[this.keymoney];
                                    if (flag20)
                                    {
                                        Debug.Log(this.keymoney.ToString());
                                        aMGUIListGun.Bank(this.keymoney, 1);
                                        PlayerPrefs.SetInt("boxbank", 1);
                                        PlayerPrefs.SetInt("stopbuying", 0);
                                        PlayerPrefs.SetInt("numbermoney", this.keymoney);
                                        PlayerPrefs.SetInt("BankVisual", 1);
                                    }
                                    else
                                    {
                                        aMGUIListGun.Sure((float)this.keymoney, this.sureboxnumber);
                                    }
                                    bool flag21 = _nomoney[this.keymoney] == flag;
                                    if (flag21)
                                    {
                                        PlayerPrefs.SetInt("textnomoney", 1);
                                        PlayerPrefs.SetInt("VisualButtons", 1);
                                    }
                                    else
                                    {
                                        PlayerPrefs.SetInt("textnomoney", 0);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Bottom-left quadrant: the cell one row further on, with marker 1.2.
                            // Here 'stopbuying' is cleared before the purchasemoney test, whatever
                            // its result.
                            if (position.y - this.rect.y > 130f && position.x - this.rect.x < 300f)
                            {
                                if (this._value < this.elementCount)
                                {
                                    this.keymoney = (int)(this._value + 1f + (float)this.offsetAdd);
                                    bool flag24 = !_gray[(int)item3];
                                    if (flag24)
                                    {
                                        PlayerPrefs.SetInt("VisualButtons", 1);
                                        this.pressedvalue = 0f;
                                        this.pressedvalue = this._value + 1.2f + (float)this.offsetAdd;
                                        PlayerPrefs.SetFloat("value", this.pressedvalue);
                                        if (this.sureboxnumber == 0)
                                        {
                                            this.sureboxnumber = 1;
                                        }
                                        PlayerPrefs.SetInt("surebox", this.sureboxnumber);
                                        PlayerPrefs.SetInt("stopbuying", 0);
                                        bool flag26 = purchasemoney[this.keymoney];
                                        if (flag26)
                                        {
                                            Debug.Log(this.keymoney.ToString());
                                            aMGUIListGun.Bank(this.keymoney, 1);
                                            PlayerPrefs.SetInt("boxbank", 1);
                                            PlayerPrefs.SetInt("numbermoney", this.keymoney);
                                            PlayerPrefs.SetInt("BankVisual", 1);
                                        }
                                        else
                                        {
                                            aMGUIListGun.Sure((float)this.keymoney, this.sureboxnumber);
                                        }
                                        bool flag27 = _nomoney[this.keymoney] == flag;
                                        if (flag27)
                                        {
                                            PlayerPrefs.SetInt("textnomoney", 1);
                                            PlayerPrefs.SetInt("VisualButtons", 1);
                                        }
                                        else
                                        {
                                            PlayerPrefs.SetInt("textnomoney", 0);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Bottom-right quadrant: one row and 17 further on, with marker
                                // 1.4.
                                if (position.y - this.rect.y > 130f && position.x - this.rect.x > 300f && this._value < this.elementCount)
                                {
                                    this.keymoney = (int)(this._value + 1f + (float)this.offsetAdd + 17f);
                                    bool flag29 = !_gray[(int)item4];
                                    if (flag29)
                                    {
                                        PlayerPrefs.SetInt("VisualButtons", 1);
                                        this.pressedvalue = 0f;
                                        this.pressedvalue = this._value + 1.4f + (float)this.offsetAdd;
                                        PlayerPrefs.SetFloat("value", this.pressedvalue);
                                        if (this.sureboxnumber == 0)
                                        {
                                            this.sureboxnumber = 1;
                                        }
                                        PlayerPrefs.SetInt("surebox", this.sureboxnumber);
                                        bool flag31 = purchasemoney[this.keymoney];
                                        if (flag31)
                                        {
                                            Debug.Log(this.keymoney.ToString());
                                            aMGUIListGun.Bank(this.keymoney, 1);
                                            PlayerPrefs.SetInt("boxbank", 1);
                                            PlayerPrefs.SetInt("stopbuying", 0);
                                            PlayerPrefs.SetInt("numbermoney", this.keymoney);
                                            PlayerPrefs.SetInt("BankVisual", 1);
                                        }
                                        else
                                        {
                                            aMGUIListGun.Sure((float)this.keymoney, this.sureboxnumber);
                                        }
                                        bool flag32 = _nomoney[this.keymoney] == flag;
                                        if (flag32)
                                        {
                                            PlayerPrefs.SetInt("textnomoney", 1);
                                        }
                                        bool flag33 = !_nomoney[this.keymoney];
                                        if (flag33)
                                        {
                                            PlayerPrefs.SetInt("VisualButtons", 1);
                                            PlayerPrefs.SetInt("textnomoney", 0);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Rewrites textnomoney from keymoney after any tap with the panel closed. When
                    // no cell was picked, keymoney still holds the previous selection.
                    bool flag34 = _nomoney[this.keymoney];
                    if (flag34)
                    {
                        PlayerPrefs.SetInt("textnomoney", 1);
                    }
                    bool flag35 = !_nomoney[this.keymoney];
                    if (flag35)
                    {
                        PlayerPrefs.SetInt("textnomoney", 0);
                    }
                }
                else
                {
                    // Panel open: the lower half of rect holds the left button (YES or GET $) and
                    // the right one (NO, OK or Back).
                    if (this.sureboxnumber == 1)
                    {
                        // Reasserts the pending cell and its no-money text before acting on the
                        // button.
                        PlayerPrefs.SetInt("numbermoney", this.keymoney);
                        bool flag37 = _nomoney[this.keymoney];
                        if (flag37)
                        {
                            PlayerPrefs.SetInt("textnomoney", 1);
                        }
                        else
                        {
                            PlayerPrefs.SetInt("textnomoney", 0);
                        }
                        // Left button with a cell not flagged in purchasemoney. Without money it
                        // closes the panel and sends Click(158, 3). With money and _value in range
                        // it passes the saved marker to ClickStore and closes the panel.
                        if (position.y - this.rect.y > 130f && position.x - this.rect.x < 300f)
                        {
                            bool flag39 = !purchasemoney[this.keymoney];
                            if (flag39)
                            {
                                bool flag40 = _nomoney[this.keymoney];
                                if (flag40)
                                {
                                    this.sureboxnumber = 0;
                                    PlayerPrefs.SetInt("surebox", 0);
                                    aMGUIListGun.Sure((float)this.keymoney, this.sureboxnumber);
                                    amGUIElement._manager.Click(158, 3);
                                }
                                bool flag41 = !_nomoney[this.keymoney] && this._value < (float)this.elementCount;
                                if (flag41)
                                {
                                    // Reads back the marker saved when the cell was picked,
                                    // because the mouse wheel can change _value while the panel is
                                    // open.
                                    this.pressedvalue = PlayerPrefs.GetFloat("value");
                                    amGUIElement._manager.ClickStore(this.elementID, this.pressedvalue);
                                    if (this.sureboxnumber == 1)
                                    {
                                        this.sureboxnumber = 0;
                                    }
                                    PlayerPrefs.SetInt("surebox", this.sureboxnumber);
                                    aMGUIListGun.Sure((float)this.keymoney, this.sureboxnumber);
                                }
                            }
                        }
                        // The right button closes the panel and resets the bank state, except
                        // while a bank request is busy (the same test as in Press).
                        if (position.y - this.rect.y > 130f && position.x - this.rect.x > 300f)
                        {
                            bool flag45 = PlayerPrefs.GetInt("boxbank") != 2 && PlayerPrefs.GetInt("boxbank") != 3 && !(PlayerPrefs.GetInt("boxbank") == 1 && PlayerPrefs.GetInt("errorbank") == 0);
                            if (flag45)
                            {
                                this.sureboxnumber = 0;
                                PlayerPrefs.SetInt("surebox", this.sureboxnumber);
                                aMGUIListGun.Sure((float)this.keymoney, this.sureboxnumber);
                                PlayerPrefs.SetInt("BankVisual", 0);
                                PlayerPrefs.SetInt("stopbuying", 1);
                                aMGUIListGun.Bank(-1, 0);
                                PlayerPrefs.SetInt("boxbank", 0);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns coefficients a and b of a cubic that Render evaluates as start - (a*t - b)*t*t while
    /// t counts down from T to 0. At t = T it yields start + D with rate V, and at t = 0 it yields
    /// start with zero rate. For V = 0 and D = 1, T = 0.2, a = 2/0.008 = 250 and b = 3/0.04 = 75.
    /// </summary>
    private float[] GetCoef3(float V, float D)
    {
        // Storing T in _deltaTime also starts the animation in Render. The 0.2 floor keeps wheel
        // steps, which pass V = 0, from snapping instantly.
        this._deltaTime = Mathf.Max(Mathf.Abs(V) / this._friction, 0.2f);
        return new float[]
        {
            (2f * D + V * this._deltaTime) / this._deltaTime / this._deltaTime / this._deltaTime,
            (3f * D + V * this._deltaTime) / this._deltaTime / this._deltaTime
        };
    }

    /// <summary>
    /// Per frame, this turns the mouse wheel into one-row steps, tints the panel buttons and
    /// advances the ease.
    /// </summary>
    public override void Render(float deltaTime)
    {
        int sureBox = PlayerPrefs.GetInt("surebox");
        Vector2 mousePosition = Input.mousePosition;
        // Input.mousePosition counts y up from the bottom; flipping it matches the top-down
        // coordinates ConvertPosition expects.
        mousePosition.y = amGUIManager.SCREEN_HEIGHT - mousePosition.y;
        Vector2 pointerPosition = base.ConvertPosition(mousePosition);
        if (this.rect.Contains(pointerPosition) && this.elementCount > 0 && this._LachedFinger < 0)
        {
            // Wheel up steps one row back and wheel down one row forward, only while the pointer
            // is over the list and no finger is held. The new row is reported as -(row) - 1, so
            // row 0 is sent as -1 and row 4 as -5.
            if (Input.GetAxis("Mouse ScrollWheel") > 0f && this._value > 0f)
            {
                this._startValue = Mathf.Max(Mathf.Round(this._value - 1f), 0f);
                this._coef = this.GetCoef3(0f, this._value - this._startValue);
                amGUIElement._manager.Click(this.elementID, -(int)this._startValue - 1);
            }
            if (Input.GetAxis("Mouse ScrollWheel") < 0f && this._value < this.elementCount - 1)
            {
                this._startValue = Mathf.Min(Mathf.Round(this._value + 1f), this.elementCount - 1);
                this._coef = this.GetCoef3(0f, this._value - this._startValue);
                amGUIElement._manager.Click(this.elementID, -(int)this._startValue - 1);
            }
        }
        // A button turns yellow only while the panel is open, the pointer is in that button's
        // quadrant and a finger is held.
        if (sureBox == 1)
        {
            if (pointerPosition.y - this.rect.y > 130f && pointerPosition.x - this.rect.x < 300f)
            {
                if (this._LachedFinger > -1)
                {
                    this.frameRectColor8 = Color.yellow;
                }
                else
                {
                    this.frameRectColor8 = Color.white;
                }
            }
            else
            {
                this.frameRectColor8 = Color.white;
            }
            if (pointerPosition.y - this.rect.y > 130f && pointerPosition.x - this.rect.x > 300f)
            {
                if (this._LachedFinger > -1)
                {
                    this.frameRectColor9 = Color.yellow;
                }
                else
                {
                    this.frameRectColor9 = Color.white;
                }
            }
            else
            {
                this.frameRectColor9 = Color.white;
            }
        }
        else
        {
            // frameRectColor8 is not reset on this path and keeps its last tint.
            this.frameRectColor9 = Color.white;
        }
        // Ease step: _value follows the cubic from GetCoef3 until _deltaTime runs out, then lands
        // exactly on _startValue so rounding error cannot leave it between rows.
        if (this._deltaTime > 0f)
        {
            this._deltaTime -= deltaTime;
            this._value = this._startValue - (this._coef[0] * this._deltaTime - this._coef[1]) * this._deltaTime * this._deltaTime;
            if (this._deltaTime < 0f)
            {
                this._deltaTime = 0f;
                this._value = this._startValue;
            }
            base.UpdateMesh();
        }
    }

    /// <summary>
    /// Always writes the panel state, but writes 'pvalue' and 'surevisual' only for a nonnegative
    /// pvalue.
    /// </summary>
    private void Sure(float pvalue, int surevisual)
    {
        PlayerPrefs.SetInt("surebox", surevisual);
        bool flag = pvalue >= 0f;
        if (flag)
        {
            PlayerPrefs.SetFloat("pvalue", pvalue);
            PlayerPrefs.SetInt("surevisual", surevisual);
        }
    }

    /// <summary>
    /// Records the cell sent to the bank in 'numbermoney' and the bank state in 'boxbank'; Bank(-1,
    /// 0) is the idle state used by Init, Start and the right button.
    /// </summary>
    public override void Bank(int types, int boxbank)
    {
        PlayerPrefs.SetInt("numbermoney", types);
        PlayerPrefs.SetInt("boxbank", boxbank);
    }

    /// <summary>
    /// Draws the confirmation panel and its two buttons into mesh slots 24, 28 and 32, then sets
    /// the three labels from the shared prefs. Panel sizes are multiplied by surebox (0 or 1), so a
    /// closed panel collapses to zero size. The button texture rect is multiplied by VisualButtons,
    /// so hidden buttons get a zero-size source.
    /// </summary>
    public override void Update()
    {
        int visualButtons = PlayerPrefs.GetInt("VisualButtons");
        int bankState = PlayerPrefs.GetInt("boxbank");
        int sureBox = PlayerPrefs.GetInt("surebox");
        int noMoneyText = PlayerPrefs.GetInt("textnomoney");
        Rect panelFrame = this.frameRect;
        Rect buttonFrame = this.frameRect;
        // Reloads sureboxnumber from the pref, which Sure and Release write.
        this.sureboxnumber = PlayerPrefs.GetInt("surebox");
        bool flag = PlayerPrefs.GetInt("boxbank") == 1 && PlayerPrefs.GetInt("errorbank") == 0;
        // Hides the buttons while a bank request is busy. visualButtons was read above, so this
        // frame still draws with the old value.
        if (flag)
        {
            PlayerPrefs.SetInt("VisualButtons", 0);
        }
        // Texture rect of the panel background: 320 x 136.53 px, starting 14 cell heights down.
        panelFrame.x = 0f;
        panelFrame.y = this.frameRect.height * 14f;
        panelFrame.height = 136.53f;
        panelFrame.width = 320f;
        buttonFrame.x = 330 * visualButtons;
        buttonFrame.y = this.frameRect.height * 14f * visualButtons;
        buttonFrame.height = 90.53f * visualButtons;
        buttonFrame.width = 182 * visualButtons;
        // The panel sits at (120, 40) inside rect at 450 x 200. The buttons are 190 x 70 at (160,
        // 150) and (370, 150).
        amGUIElement.CreatePicture1x1MeshPart(new Rect(this.rect.x + 120f, this.rect.y + 40f, 450 * sureBox, 200 * sureBox), panelFrame, Color.white, this._depth - 0.1f, this._mulUV, this._vertices, this._colors, this._uv, 24, this._triangles, 36);
        amGUIElement.CreatePicture1x1MeshPart(new Rect(this.rect.x + 120f + 40f, this.rect.y + 150f, 190 * sureBox, 70 * sureBox), buttonFrame, this.frameRectColor8, this._depth - 0.1f, this._mulUV, this._vertices, this._colors, this._uv, 28, this._triangles, 42);
        amGUIElement.CreatePicture1x1MeshPart(new Rect(this.rect.x + 120f + 250f, this.rect.y + 150f, 190 * sureBox, 70 * sureBox), buttonFrame, this.frameRectColor9, this._depth - 0.1f, this._mulUV, this._vertices, this._colors, this._uv, 32, this._triangles, 48);
        // UpdateMesh rebuilds the list quads and pushes all nine quads to the mesh, including the
        // three just written.
        this.UpdateMesh();
        // bankState 1 (request in progress): errorbank 2 shows the connection failure, and 0, 1 or
        // 3 shows the waiting text. The button labels follow visualButtons.
        bool flag2 = bankState == 1;
        if (flag2)
        {
            bool flag3 = PlayerPrefs.GetInt("errorbank") == 1;
            if (flag3)
            {
                this.lables[0].SetText(RuntimeServices.op_Addition("\n", " Connecting ... Wait"));
            }
            bool flag4 = PlayerPrefs.GetInt("errorbank") == 0;
            if (flag4)
            {
                this.lables[0].SetText(RuntimeServices.op_Addition("\n", " Connecting ... Wait"));
            }
            bool flag5 = PlayerPrefs.GetInt("errorbank") == 2;
            if (flag5)
            {
                this.lables[0].SetText(RuntimeServices.op_Addition(RuntimeServices.op_Addition("    Can't Connect ", "\n"), "  to Itunes Store"));
            }
            bool flag6 = PlayerPrefs.GetInt("errorbank") == 3;
            if (flag6)
            {
                this.lables[0].SetText(RuntimeServices.op_Addition("\n", " Connecting ... Wait"));
            }
            if (visualButtons == 0)
            {
                this.lables[1].SetText(string.Empty);
                this.lables[2].SetText(string.Empty);
            }
            else
            {
                this.lables[1].SetText("Again");
                this.lables[2].SetText("Back");
            }
        }
        // bankState 2 always shows the waiting text.
        bool flag8 = bankState == 2;
        if (flag8)
        {
            this.lables[0].SetText(RuntimeServices.op_Addition("\n", " Connecting ... Wait"));
            if (visualButtons == 0)
            {
                this.lables[1].SetText(string.Empty);
                this.lables[2].SetText(string.Empty);
            }
            else
            {
                this.lables[1].SetText("Again");
                this.lables[2].SetText("Back");
            }
        }
        // bankState 3 blanks all three labels.
        bool flag10 = bankState == 3;
        if (flag10)
        {
            this.lables[0].SetText(string.Empty);
            this.lables[1].SetText(string.Empty);
            this.lables[2].SetText(string.Empty);
        }
        // bankState 0: with the panel open, textnomoney chooses between the no-money prompt and
        // the confirmation prompt. A bankState outside 0 to 3 leaves the labels unchanged.
        bool flag11 = bankState == 0;
        if (flag11)
        {
            if (sureBox != 0)
            {
                if (noMoneyText == 1)
                {
                    this.lables[0].SetText("Not eonough money");
                    this.lables[1].SetText("GET $");
                    this.lables[2].SetText("  OK");
                }
                else
                {
                    this.lables[0].SetText("    Are you sure ?");
                    this.lables[1].SetText(" YES");
                    this.lables[2].SetText("  NO");
                }
            }
            else
            {
                this.lables[0].SetText(string.Empty);
                this.lables[1].SetText(string.Empty);
                this.lables[2].SetText(string.Empty);
            }
        }
    }

    /// <summary>
    /// _mulUV turns pixel texture rects into UV coordinates using the material's texture size, for
    /// example 1/512 for a 512-pixel-wide texture. The arrays are sized for nine quads, and
    /// UpdateMesh fills the six list quads.
    /// </summary>
    private void InitMesh()
    {
        Texture mainTexture = amGUIElement._manager.materialList[this.materialID].mainTexture;
        this._mulUV = new Vector2(1f / mainTexture.width, 1f / mainTexture.height);
        this._mesh = new Mesh();
        this._vertices = new Vector3[36];
        this._colors = new Color[36];
        this._uv = new Vector2[36];
        this._triangles = new int[54];
        this.UpdateMesh();
    }

    /// <summary>
    /// Lays out three visible rows of two cells from _value and writes the list quads to the mesh.
    /// The top row is clipped by the fractional scroll and the bottom row reveals the same amount,
    /// so the list slides smoothly between whole rows. It first writes the held finger to the
    /// 'finger' pref and reapplies the offsetAdd mapping.
    /// </summary>
    public override void UpdateMesh()
    {
        bool flag = true;
        PlayerPrefs.SetInt("finger", this._LachedFinger);
        if (this.elementOffset == 0)
        {
            this.offsetAdd = 0;
        }
        else
        {
            if (this.elementOffset == 7)
            {
                this.offsetAdd = 8;
            }
            else
            {
                if (this.elementOffset == 10)
                {
                    this.offsetAdd = 12;
                }
                else
                {
                    if (this.elementOffset == 11)
                    {
                        this.offsetAdd = 14;
                    }
                }
            }
        }
        // With no elements the mesh is cleared, which also drops the panel quads until elements
        // arrive.
        if (this.elementCount <= 0)
        {
            this._mesh.Clear();
            return;
        }
        // Clamped to the last row, yet two more rows are still read below. elementFrame and
        // STORE._gray must therefore hold index + 2 (and + 17 for the right column), or indexing
        // throws.
        this._value = Mathf.Clamp(this._value, 0f, this.elementCount - 1);
        // For _value 2.25 this gives 0.25: the top row shows the lower 75% of cell 2, the middle
        // row cell 3, and the bottom row the upper 25% of cell 4.
        float fraction = this._value % 1f;
        Rect topLeftFrame = this.frameRect;
        Rect topRightFrame = this.frameRect;
        Rect middleLeftFrame = this.frameRect;
        Rect middleRightFrame = this.frameRect;
        Rect bottomLeftFrame = this.frameRect;
        Rect bottomRightFrame = this.frameRect;
        Color color = default(Color);
        Color color2 = default(Color);
        Color color3 = default(Color);
        Color color4 = default(Color);
        Color color5 = default(Color);
        Color color6 = default(Color);
        bool[] array = new bool[STORE._gray.Length];
        // Cell indices: the left column is at _value + offsetAdd and the right column 17 further
        // on, with rows at +0, +1 and +2.
        float num2 = this._value + (float)this.offsetAdd;
        float num3 = this._value + (float)this.offsetAdd + 17f;
        float num4 = this._value + 1f + (float)this.offsetAdd;
        float num5 = this._value + 1f + (float)this.offsetAdd + 17f;
        float num6 = this._value + 2f + (float)this.offsetAdd;
        float num7 = this._value + 2f + (float)this.offsetAdd + 17f;
        float num8 = num2;
        array = STORE._gray;
        // Chooses which half of the texture (x 0 or 256) the top left and right cells sample,
        // depending on the range the top index falls in. The next test does the same for the
        // middle and bottom rows.
        if ((num8 <= 0.9f && num8 >= 0f) || (num8 <= 8.9f && num8 >= 8f) || (num8 <= 12.9f && num8 >= 12f) || (num8 <= 17.9f && num8 >= 14f))
        {
            this.movex = 0;
            this.movex2 = 256;
        }
        else
        {
            this.movex = 256;
            this.movex2 = 0;
        }
        if ((num4 >= 15f && num4 <= 17f) || (num6 >= 15f && num6 <= 17f) || (num4 >= 13f && num4 <= 13.9f))
        {
            this.movex3 = 0;
            this.movex4 = 256;
            this.movex5 = 0;
            this.movex6 = 256;
        }
        else
        {
            this.movex3 = 256;
            this.movex4 = 0;
            this.movex5 = 256;
            this.movex6 = 0;
        }
        topLeftFrame.x = this.movex;
        // Source y is the item's texture row from elementFrame, shifted down by fraction of a cell
        // and shortened to match the clipped destination.
        topLeftFrame.y = this.frameRect.y + this.frameRect.height * fraction + this.frameRect.height * Mathf.Floor(this.elementFrame[(int)num2]);
        topLeftFrame.height = this.frameRect.height * (1f - fraction);
        bool flag9 = array[(int)num2] == flag;
        if (flag9)
        {
            color = Color.gray;
        }
        else
        {
            color = Color.white;
        }
        topRightFrame.x = this.movex2;
        topRightFrame.y = this.frameRect.y + this.frameRect.height * fraction + this.frameRect.height * Mathf.Floor(this.elementFrame[(int)num2]);
        topRightFrame.height = this.frameRect.height * (1f - fraction);
        bool flag10 = array[(int)num3];
        if (flag10)
        {
            color2 = Color.gray;
        }
        else
        {
            color2 = Color.white;
        }
        middleLeftFrame.x = this.movex3;
        // The middle row always shows its full cell.
        middleLeftFrame.y = this.frameRect.y + this.frameRect.height * Mathf.Floor(this.elementFrame[(int)num4]);
        middleLeftFrame.height = this.frameRect.height;
        bool flag11 = array[(int)num4];
        if (flag11)
        {
            color3 = Color.gray;
        }
        else
        {
            color3 = Color.white;
        }
        middleRightFrame.x = this.movex4;
        middleRightFrame.y = this.frameRect.y + this.frameRect.height * Mathf.Floor(this.elementFrame[(int)num4]);
        middleRightFrame.height = this.frameRect.height;
        bool flag12 = array[(int)num5];
        if (flag12)
        {
            color4 = Color.gray;
        }
        else
        {
            color4 = Color.white;
        }
        bottomLeftFrame.x = this.movex5;
        bottomLeftFrame.y = this.frameRect.y + this.frameRect.height * Mathf.Floor(this.elementFrame[(int)num6]);
        // The bottom row shows only the top fraction of its cell.
        bottomLeftFrame.height = this.frameRect.height * fraction;
        bool flag13 = array[(int)num6];
        if (flag13)
        {
            color5 = Color.gray;
        }
        else
        {
            color5 = Color.white;
        }
        bottomRightFrame.x = this.movex6;
        bottomRightFrame.y = this.frameRect.y + this.frameRect.height * Mathf.Floor(this.elementFrame[(int)num6]);
        bottomRightFrame.height = this.frameRect.height * fraction;
        bool flag14 = array[(int)num7];
        if (flag14)
        {
            color6 = Color.gray;
        }
        else
        {
            color6 = Color.white;
        }
        // Each cell is 300 x 130 px and rows are 135 px apart. The top cell shrinks by 130*fraction
        // while the bottom cell grows by the same amount.
        amGUIElement.CreatePicture1x1MeshPart(new Rect(this.rect.x + 40f, this.rect.y, 300f, 130f - 130f * fraction), topLeftFrame, color, this._depth - 0.1f, this._mulUV, this._vertices, this._colors, this._uv, 12, this._triangles, 18);
        amGUIElement.CreatePicture1x1MeshPart(new Rect(this.rect.x + 320f + 40f, this.rect.y, 300f, 130f - 130f * fraction), topRightFrame, color2, this._depth - 0.1f, this._mulUV, this._vertices, this._colors, this._uv, 0, this._triangles, 0);
        // With fraction 0.25 the middle row starts at y 135 - 32.5 = 102.5, and the bottom row
        // starts at 237.5 with height 32.5.
        amGUIElement.CreatePicture1x1MeshPart(new Rect(this.rect.x + 40f, this.rect.y + 135f - 130f * fraction, 300f, 130f), middleLeftFrame, color3, this._depth - 0.1f, this._mulUV, this._vertices, this._colors, this._uv, 16, this._triangles, 24);
        amGUIElement.CreatePicture1x1MeshPart(new Rect(this.rect.x + 320f + 40f, this.rect.y + 135f - 130f * fraction, 300f, 130f), middleRightFrame, color4, this._depth - 0.1f, this._mulUV, this._vertices, this._colors, this._uv, 4, this._triangles, 6);
        amGUIElement.CreatePicture1x1MeshPart(new Rect(this.rect.x + 40f, this.rect.y + 270f - 130f * fraction, 300f, 0f + 130f * fraction), bottomLeftFrame, color5, this._depth - 0.1f, this._mulUV, this._vertices, this._colors, this._uv, 20, this._triangles, 30);
        amGUIElement.CreatePicture1x1MeshPart(new Rect(this.rect.x + 320f + 40f, this.rect.y + 270f - 130f * fraction, 300f, 0f + 130f * fraction), bottomRightFrame, color6, this._depth - 0.1f, this._mulUV, this._vertices, this._colors, this._uv, 8, this._triangles, 12);
        // All nine quads are pushed, including the panel quads last written by Update.
        this._mesh.vertices = this._vertices;
        this._mesh.colors = this._colors;
        this._mesh.uv = this._uv;
        this._mesh.triangles = this._triangles;
    }

    /// <summary>
    /// Messages for this element either jump to a position or reconfigure the list, and both stop
    /// any running ease. Messages for other elements go to the base class.
    /// </summary>
    public override void SendMsg(int elementID, int value)
    {
        if (elementID == this.elementID)
        {
            this._deltaTime = 0f;
            // Nonnegative values are in offset space: value 9 with elementOffset 7 gives _value 2.
            if (value >= 0)
            {
                this._value = Mathf.Clamp(value - this.elementOffset, 0, this.elementCount - 1);
            }
            else
            {
                // Negative values unpack -(count*100 + offset) - 1 from SetElementCountAndOffset:
                // -508 gives offset 7 and count 5. Offsets of 100 or more do not survive this
                // packing.
                this.elementOffset = (0 - value - 1) % 100;
                this.elementCount = (0 - value - 1) / 100;
                this._value = 0f;
            }
            this.UpdateMesh();
        }
        else
        {
            base.SendMsg(elementID, value);
        }
    }

    /// <summary>
    /// Packs count and offset into one negative value for SendMsg. The trailing -1 keeps count 0
    /// with offset 0 negative (it becomes -1), so it is never read as a position.
    /// </summary>
    public static void SetElementCountAndOffset(int elementID, int count, int offset)
    {
        amGUIElement._manager.SendMsg(elementID, 0 - (count * 100 + offset) - 1);
    }

    public override void Main()
    {
    }
}
