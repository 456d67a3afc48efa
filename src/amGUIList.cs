/*
 * Implements a touch-driven vertical picker that shows three items at once (the one above, the
 * current one and the one below) as a single mesh, and scrolls between them by drag, fling or tap.
 * The float _value is the shared scroll position. Press latches a finger, Move maps drag distance
 * to _value at 105 pixels per item, and Release either starts an eased snap to a whole item, which
 * Render plays out, or treats a still tap as a step or a Click on the middle item. UpdateMesh
 * rebuilds geometry, labels and arrows from _value on every Update, OnEnable and animation frame,
 * and SendMsg lets the manager set the selection or the count and offset.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable()]
public class amGUIList : amGUIElement
{
    /// <summary>
    /// Source rectangle in the atlas, drawn nine-sliced as the background of each of the three
    /// slots.
    /// </summary>
    public Rect backRect;
    /// <summary>
    /// Atlas region holding frameCount item pictures stacked vertically; each item's row comes from
    /// elementFrame.
    /// </summary>
    public Rect frameRect;

    [HideInInspector()]
    public int elementCount;
    /// <summary>
    /// Added to every slot index before indexing elementFrame, captions and content, and before
    /// sending a Click value.
    /// </summary>
    public int elementOffset;
    public int frameCount;
    /// <summary>
    /// Per-item row inside frameRect, indexed with elementOffset already added.
    /// </summary>
    public int[] elementFrame;
    public string[] captions;
    public string[] content;
    public amGUILabel[] lables;
    public amGUIPictire[] arrows;
    public GameObject menuQuick;
    public GameObject menuWifi;

    /// <summary>
    /// Scroll position in items: the whole part is the item in the middle slot and the fraction is
    /// how far the list has moved toward the next one; UpdateMesh clamps it to 0..elementCount-1.
    /// </summary>
    public float _value;
    /// <summary>
    /// Finger that owns the current drag; -1 means none, so only one finger can scroll at a time.
    /// </summary>
    private int _LachedFinger;
    /// <summary>
    /// Holds the drag origin while a finger is down, and the whole-item snap target while Render
    /// animates.
    /// </summary>
    private float _startValue;
    /// <summary>
    /// Deceleration used both to predict how far a fling travels and to size the snap duration in
    /// GetCoef3.
    /// </summary>
    private float _friction;
    /// <summary>
    /// Two cubic coefficients from GetCoef3 that Render evaluates against the remaining time.
    /// </summary>
    private float[] _coef;
    /// <summary>
    /// Remaining snap time in seconds; zero means no animation is running.
    /// </summary>
    private float _deltaTime;
    /// <summary>
    /// Set once a drag passes 6 pixels and kept until the next Press, so a finger that drifts back
    /// near its start still scrolls instead of tapping.
    /// </summary>
    private bool _moveFlag;
    private Mesh _mesh;
    private STORE store;
    private Vector3[] _vertices;
    private Color[] _colors;
    private Vector2[] _uv;
    private int[] _triangles;

    public amGUIList()
    {
        _LachedFinger = -1;
        _friction = 30f;
        // Six mesh parts share these buffers: three nine-slice backgrounds of 16 vertices and 54
        // indices at offsets 0, 16 and 32, and three single quads of 4 vertices and 6 indices at
        // 48, 52 and 56, giving 60 vertices and 180 indices.
        _vertices = new Vector3[60];
        _colors = new Color[60];
        _uv = new Vector2[60];
        _triangles = new int[180];
    }

    public override void Init(amGUIManager manager, Vector2 leftUpPosition, float depth, int layer)
    {
        // For these three IDs the list length is the number of atlas frames; for any other ID it
        // is the length of elementFrame.
        if ((elementID == 21) || (elementID == 26) || (elementID == 157))
        {
            elementCount = frameCount;
        }
        else
        {
            elementCount = Extensions.get_length(elementFrame);
        }
        // Base initialisation runs before InitMesh, which reads _manager and materialID to size
        // the UV scale.
        base.Init(manager, leftUpPosition, depth, layer);
        InitMesh();
        SetMesh(_mesh);
    }

    public override amGUIElement Press(int fingerId, Vector2 startTouchPosition)
    {
        // A press is accepted only when no finger is latched, the touch falls inside rect and the
        // list has items; returning this lets the manager route the following Move and Release
        // here.
        if ((_LachedFinger < 0) && rect.Contains(ConvertPosition(startTouchPosition)) && (elementCount > 0))
        {
            // Zeroing _deltaTime stops any running snap, so the drag continues from wherever the
            // animation had reached.
            _startValue = _value;
            _LachedFinger = fingerId;
            _deltaTime = 0;
            UpdateMesh();
            _moveFlag = false;
            return this;
        }
        else
        {
            return null;
        }
    }

    public override bool Move(Vector2 position, Vector2 startPosition)
    {
        position = ConvertPosition(position);
        startPosition = ConvertPosition(startPosition);
        // A drag of 6 pixels or less is ignored so a tap is not read as a scroll; once _moveFlag
        // is set, every later move applies.
        if (((Mathf.Abs(startPosition.y - position.y) > 6) || _moveFlag))
        {
            // Dragging 105 pixels changes the position by one item; for example a start 210 pixels
            // below the current point adds 2 to the start value. The clamp allows elementCount,
            // but UpdateMesh then clamps to elementCount-1.
            _value = _startValue + (startPosition.y - position.y) / 105;
            _value = Mathf.Clamp(_value, 0, elementCount);
            UpdateMesh();
            _moveFlag = true;
        }
        return true;
    }

    public override void Release(Vector2 position, Vector2 startPosition, Vector2 speed)
    {
        var isActiveObject = true;
        var self = this;
        var quickMap = PlayerPrefs.GetInt("mapquick");
        var wifiMap = PlayerPrefs.GetInt("mapwifi");
        position = ConvertPosition(position);
        startPosition = ConvertPosition(startPosition);
        // The finger is released before any branch, so a new press can be latched even if this
        // release returns early.
        _LachedFinger = -1;
        if (_moveFlag)
        {
            _value = _startValue + (startPosition.y - position.y) / 105;
            _value = Mathf.Clamp(_value, 0, elementCount);
            // Touch speed is turned into items per second at the same 105-pixel scale, limited to
            // ±30, and negated to match the direction Move uses.
            var velocity = -Mathf.Clamp(speed.y / 105, -30, 30);
            // Predicts the resting place as velocity²/friction/4 items ahead, rounded to a whole
            // item; for example a velocity of 12 travels 144/30/4 = 1.2, so a position of 2.3
            // snaps to round(3.5) = 4.
            _startValue = Mathf.Round(_value + (velocity * velocity) / _friction / 4 * Mathf.Sign(velocity));
            _startValue = Mathf.Clamp(_startValue, 0, elementCount - 1);
            // D is the offset from the target, so the cubic starts at the current position and
            // moves with the fling velocity.
            _coef = self.GetCoef3(velocity, _value - _startValue);
        }
        else
        {
            if (rect.Contains(position))
            {
                // A tap within the top 71 pixels steps back one item; at the first item nothing is
                // started and only the final Click below is sent.
                if (position.y - rect.y < 71)
                {
                    if (_value > 0)
                    {
                        _startValue = Mathf.Max(Mathf.Round(_value - 1), 0);
                        // Zero start velocity gives the shortest snap of 0.2 seconds.
                        _coef = self.GetCoef3(0, _value - _startValue);
                    }
                }
                else
                {
                    // A tap more than 205 pixels below the top steps forward one item; the band
                    // from 71 to 205 is the middle slot.
                    if (position.y - rect.y > 205)
                    {
                        if (_value < elementCount - 1)
                        {
                            _startValue = Mathf.Min(Mathf.Round(_value + 1), elementCount - 1);
                            _coef = self.GetCoef3(0, _value - _startValue);
                        }
                    }
                    else
                    {
                        // A tap on the middle slot sends a Click with the selected item, or -1
                        // when the menu states and the mapquick or mapwifi preferences do not
                        // allow it. Each active menu is checked on its own.
                        if (menuQuick.gameObject.active == isActiveObject)
                        {
                            if (quickMap == 32)
                            {
                                // The value sent is the truncated position plus elementOffset, so
                                // a resting position of 3 with offset 5 sends 8.
                                _manager.Click(elementID, (int)(_value + elementOffset));
                            }
                            else
                            {

                                if ((_value >= 0) && (_value <= 2))
                                {
                                    _manager.Click(elementID, (int)(_value + elementOffset));
                                }
                                else
                                {
                                    _manager.Click(elementID, -1);
                                }
                            }
                        }
                        if (menuWifi.gameObject.active == isActiveObject)
                        {
                            if (wifiMap > 0)
                            {
                                _manager.Click(elementID, (int)(_value + elementOffset));
                            }
                            else
                            {
                                _manager.Click(elementID, -1);
                            }
                        }
                        if (!menuQuick.gameObject.active && !menuWifi.gameObject.active)
                        {
                            _manager.Click(elementID, (int)(_value + elementOffset));
                        }

                        // A middle tap returns here and skips the snap Click at the end of the
                        // method.
                        return;
                    }
                }
            }
            else
            {
                return;
            }
        }
        // Reached after a drag or a top or bottom tap; reports the snap target as -(target+1), so
        // a target of 3 sends -4 and a target of 0 sends -1.
        _manager.Click(elementID, (int)(-_startValue - 1));
    }

    /// <summary>
    /// Builds a cubic in the remaining time t that Render evaluates as start - (a·t - b)·t². At t =
    /// T it gives start + D, the current position, with rate V; at t = 0 it gives the target with
    /// rate zero. T is |V|/friction but at least 0.2 s, so a velocity of 15 gives 0.5 s.
    /// </summary>
    private float[] GetCoef3(float V, float D)
    {
        _deltaTime = Mathf.Max(Mathf.Abs(V) / _friction, 0.2f);
        return new float[] { (2 * D + V * _deltaTime) / _deltaTime / _deltaTime / _deltaTime, (3 * D + V * _deltaTime) / _deltaTime / _deltaTime };
    }

    public override void Render(float deltaTime)
    {
        // Runs only while a snap is in progress; otherwise _value is left to Move and SendMsg.
        if (_deltaTime > 0)
        {
            _deltaTime -= deltaTime;
            _value = _startValue - (_coef[0] * _deltaTime - _coef[1]) * _deltaTime * _deltaTime;
            // The final frame can overshoot past zero time, so the position is set exactly to the
            // whole-item target, which keeps the arrow and label logic in UpdateMesh on its
            // fraction == 0 path.
            if (_deltaTime < 0)
            {
                _deltaTime = 0;
                _value = _startValue;
            }
            UpdateMesh();
        }
    }

    private void InitMesh()
    {
        var texture = _manager.materialList[materialID].mainTexture;
        // Pixel-to-UV scale, so the mesh helpers can take atlas rectangles in pixels.
        _mulUV = new Vector2(1f / texture.width, 1f / texture.height);
        _mesh = new Mesh();
        // The buffers are sized for the six mesh parts laid out as in the constructor.
        _vertices = new Vector3[60];
        _colors = new Color[60];
        _uv = new Vector2[60];
        _triangles = new int[180];
        UpdateMesh();
    }

    public override void UpdateArrows()
    {
        // A list without its three arrows returns early here.
        if ((arrows == null) || Extensions.get_length(arrows) < 3)
        {
            return;
        }
        if (elementCount <= 0)
        {
            arrows[0].gameObject.active = false;
            arrows[1].gameObject.active = false;
            arrows[2].gameObject.active = false;
        }
        else
        {
            if (_value == 0)
            {
                arrows[0].gameObject.active = false;
            }
            else
            {
                arrows[0].gameObject.active = gameObject.active;
            }
            arrows[1].gameObject.active = gameObject.active;
            if (_value == elementCount - 1)
            {
                arrows[2].gameObject.active = false;
            }
            else
            {
                arrows[2].gameObject.active = gameObject.active;
            }
        }
    }

    public override void OnEnable()
    {
        UpdateMesh();
    }

    public override void Update()
    {
        UpdateMesh();
    }

    public override void UpdateMesh()
    {
        // Items with an index above indexWaypont take their picture from a column 308 pixels to
        // the right in the atlas. The default is 32, some list IDs read the threshold from
        // progress or preferences, and 10000 leaves every item unshifted.
        var indexWaypont = 32;
        var menuQuick1 = PlayerPrefs.GetInt("mapquick");
        var menuWifi1 = PlayerPrefs.GetInt("mapwifi");
        var listId = elementID;
        switch (listId)
        {
            case 23:
                {
                    indexWaypont = PlayerProgressIronWars.GetCampaignMaxLevel();
                    break;
                }

            case 21:
                {
                    indexWaypont = PlayerPrefs.GetInt("mapquick");
                    break;
                }

            case 26:
                {
                    indexWaypont = menuWifi1;
                    break;
                }

            case 543:
                {
                    indexWaypont = 10000;
                    break;
                }
        }
        // An empty list clears the mesh and blanks the labels and arrows; nothing below runs, so
        // the index arrays are never read.
        if (elementCount <= 0)
        {
            _mesh.Clear();
            if ((lables != null) && (Extensions.get_length(lables) == 3))
            {
                lables[0].SetText(string.Empty);
                lables[1].SetText(string.Empty);
                lables[2].SetText(string.Empty);
            }
            if ((arrows != null) && (Extensions.get_length(arrows) == 3))
            {
                arrows[0].gameObject.active = false;
                arrows[1].gameObject.active = false;
                arrows[2].gameObject.active = false;
            }
        }
        else
        {
            // Clamping here keeps the slot indices in range even after Move let _value reach
            // elementCount.
            _value = Mathf.Clamp(_value, 0, elementCount - 1);
            var fraction = _value % 1;
            Rect frame;
            frame = new Rect();
            // ID 543 uses fixed 146×112 cells laid out seven to a row instead of frameRect rows.
            if (elementID == 543)
            {
                frame.width = 146;
                frame.height = 112;
            }
            else
            {
                frame.x = frameRect.x;
                frame.width = frameRect.width;
                frame.height = frameRect.height / frameCount;
            }
            // The three slots hold the item above, the current item and the item below, clamped to
            // the list. For example 2.3 gives 1, 2, 3 and 2.7 gives 2, 3, 4, so crossing a
            // fraction of 0.5 shifts all three indices by one.
            int index0 = (int)(Mathf.Clamp(Mathf.Floor(_value - 0.5f), 0, elementCount - 1) + elementOffset);
            int index1 = (int)(Mathf.Clamp(Mathf.Floor(_value + 0.5f), 0, elementCount - 1) + elementOffset);
            int index2 = (int)(Mathf.Clamp(Mathf.Floor(_value + 1.5f), 0, elementCount - 1) + elementOffset);

            float frameTopY = frameRect.y + frameRect.height / frameCount * elementFrame[index0];
            float frameTopX = frameRect.x;
            // The same test is repeated for each slot: the picture moves to the column 308 pixels
            // right when the index passes indexWaypont, for IDs 26 and 32 when the frame row is
            // above 1 and GetPurType is below 2, and for ID 543 when the achievement check fails.
            if ((index0 > indexWaypont) || ((((elementID == 26) || (elementID == 32)) && ((elementFrame[index0] > 1) && (GUIManagerMainScene.GetPurType() < 2))) || ((!PlayerProgress.IsUnlockAchievement(index1) && (elementID == 543)))))
            {
                frameTopX += 308;
            }
            float frameMiddleY = frameRect.y + frameRect.height / frameCount * elementFrame[index1];
            float frameMiddleX = frameRect.x;
            if ((index1 > indexWaypont) || ((((elementID == 26) || (elementID == 32)) && ((elementFrame[index1] > 1) && (GUIManagerMainScene.GetPurType() < 2))) || ((!PlayerProgress.IsUnlockAchievement(index1) && (elementID == 543)))))
            {
                frameMiddleX += 308;
            }
            float frameBottomY = frameRect.y + frameRect.height / frameCount * elementFrame[index2];
            float frameBottomX = frameRect.x;
            if ((index2 > indexWaypont) || ((((elementID == 26) || (elementID == 32)) && ((elementFrame[index2] > 1) && (GUIManagerMainScene.GetPurType() < 2))) || ((!PlayerProgress.IsUnlockAchievement(index1) && (elementID == 543)))))
            {
                frameBottomX += 308;
            }
            var topCaption = captions[index0];
            var middleCaption = captions[index1];
            var middleContent = content[index1];
            var bottomCaption = captions[index2];
            // For ID 543, captions and content come from PlayerProgress achievements instead of
            // the captions and content arrays.
            if (elementID == 543)
            {
                topCaption = PlayerProgress.GetAchievementTitle(index0);
                middleCaption = PlayerProgress.GetAchievementTitle(index1);
                middleContent = PlayerProgress.GetAchievementDescription(index1);
                bottomCaption = PlayerProgress.GetAchievementTitle(index2);
            }
            Color topColor, bottomColor;
            // Resting on a whole item uses the full layout: a 66-pixel top slot, a 124-pixel
            // middle slot at +76, and a 66-pixel bottom slot at +210. The top or bottom is made
            // fully transparent when there is no item beyond the list end.
            if (fraction == 0)
            {
                // Arrows are shown only while resting; both scrolling branches hide all three.
                if ((arrows != null) && (Extensions.get_length(arrows) == 3))
                {
                    if (_value == 0)
                    {
                        arrows[0].gameObject.active = false;
                    }
                    else
                    {
                        arrows[0].gameObject.active = gameObject.active;
                    }
                    arrows[1].gameObject.active = gameObject.active;
                    if (_value == elementCount - 1)
                    {
                        arrows[2].gameObject.active = false;
                    }
                    else
                    {
                        arrows[2].gameObject.active = gameObject.active;
                    }
                }
                if (_value == 0)
                {
                    topColor = new Color(0, 0, 0, 0);
                }
                else
                {
                    topColor = Color.white;
                }
                if (_value == elementCount - 1)
                {
                    bottomColor = new Color(0, 0, 0, 0);
                }
                else
                {
                    bottomColor = Color.white;
                }
                // The last two arguments are the vertex and index offsets of this part in the
                // shared buffers, so each slot keeps its own fixed place in the mesh.
                CreatePicture9x9MeshPart(new Rect(rect.x, rect.y + 0, rect.width, 66), backRect, topColor, _depth, _mulUV, _vertices, _colors, _uv, 0, _triangles, 0);
                if (elementID == 543)
                {
                    if (!PlayerProgress.IsUnlockAchievement(index0))
                    {
                        // Any achievement that is not unlocked draws the picture in cell 55
                        // instead of its own.
                        index0 = 55;
                    }
                    // Cell position in the seven-column grid; for example index 9 gives column 2
                    // and row 1, so x = 292 and y = 112.
                    frame.x = frame.width * (index0 % 7);
                    frame.y = frame.height * Mathf.Floor(index0 / 7);
                }
                else
                {
                    frame.y = frameTopY;
                    frame.x = frameTopX;
                }
                // Pictures sit 0.1 in front of their background, so they draw over it.
                CreatePicture1x1MeshPart(new Rect(10 + rect.x + frame.width * 0.25f, rect.y + 4, frame.width * 0.5f, 58), frame, topColor, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 48, _triangles, 162);
                CreatePicture9x9MeshPart(new Rect(rect.x, rect.y + 76, rect.width, 124), backRect, Color.white, _depth, _mulUV, _vertices, _colors, _uv, 16, _triangles, 54);
                if (elementID == 543)
                {
                    if (!PlayerProgress.IsUnlockAchievement(index1))
                    {
                        index1 = 55;
                    }
                    frame.x = frame.width * (index1 % 7);
                    frame.y = frame.height * Mathf.Floor(index1 / 7);
                }
                else
                {
                    frame.y = frameMiddleY;
                    frame.x = frameMiddleX;
                }
                CreatePicture1x1MeshPart(new Rect(10 + rect.x, rect.y + 80, frame.width, 116), frame, Color.white, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 52, _triangles, 168);
                CreatePicture9x9MeshPart(new Rect(rect.x, rect.y + 210, rect.width, 66), backRect, bottomColor, _depth, _mulUV, _vertices, _colors, _uv, 32, _triangles, 108);
                if (elementID == 543)
                {
                    if (!PlayerProgress.IsUnlockAchievement(index2))
                    {
                        index2 = 55;
                    }
                    frame.x = frame.width * (index2 % 7);
                    frame.y = frame.height * Mathf.Floor(index2 / 7);
                }
                else
                {
                    frame.y = frameBottomY;
                    frame.x = frameBottomX;
                }
                CreatePicture1x1MeshPart(new Rect(10 + rect.x + frame.width * 0.25f, rect.y + 214, frame.width * 0.5f, 58), frame, bottomColor, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 56, _triangles, 174);
                if ((lables != null) && (Extensions.get_length(lables) == 3))
                {
                    lables[0].rect = new Rect(rect.x + 170, rect.y + 16, 0, 0);
                    lables[0].SetText(topCaption, topColor, true);
                    lables[1].rect = new Rect(rect.x + 170, rect.y + 92, 0, 0);
                    // Only the resting middle label shows the caption and the content, joined by a
                    // newline.
                    lables[1].SetText(RuntimeServices.op_Addition(RuntimeServices.op_Addition(middleCaption, "\n"), middleContent));
                    lables[2].rect = new Rect(rect.x + 170, rect.y + 226, 0, 0);
                    lables[2].SetText(bottomCaption, bottomColor, true);
                }
            }
            else
            {
                // In the first half of a step, the top slot shrinks and fades, the middle slot
                // moves up, and the bottom slot grows toward the middle size.
                if (fraction < 0.5f)
                {
                    if ((arrows != null) && (Extensions.get_length(arrows) == 3))
                    {
                        arrows[0].gameObject.active = false;
                        arrows[1].gameObject.active = false;
                        arrows[2].gameObject.active = false;
                    }
                    if (_value <= 0.5f)
                    {
                        topColor = new Color(0, 0, 0, 0);
                    }
                    else
                    {
                        // Alpha falls quickly: a fraction of 0.1 gives 0.33, and from about 0.15
                        // the value is at or below zero.
                        topColor = new Color(1, 1, 1, 1 - fraction * 6.7f);
                    }
                    CreatePicture9x9MeshPart(new Rect(rect.x, rect.y, rect.width, 66 * (1 - fraction)), backRect, topColor, _depth, _mulUV, _vertices, _colors, _uv, 0, _triangles, 0);
                    if (elementID == 543)
                    {
                        if (!PlayerProgress.IsUnlockAchievement(index0))
                        {
                            index0 = 55;
                        }
                        frame.x = frame.width * (index0 % 7);
                        frame.y = frame.height * Mathf.Floor(index0 / 7);
                    }
                    else
                    {
                        frame.y = frameTopY;
                        frame.x = frameTopX;
                    }
                    CreatePicture1x1MeshPart(new Rect(10 + rect.x + frame.width * 0.25f * (1 + fraction), rect.y + 4, frame.width * 0.5f * (1 - fraction), 58 * (1 - fraction)), frame, topColor, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 48, _triangles, 162);
                    // At fraction 0.5 this slot is 95 pixels tall at +38, which is where the
                    // second-half branch starts its top slot, so the motion stays continuous
                    // across the index shift.
                    CreatePicture9x9MeshPart(new Rect(rect.x, rect.y + 76 * (1 - fraction), rect.width, 66 + 58 * (1 - fraction)), backRect, Color.white, _depth, _mulUV, _vertices, _colors, _uv, 16, _triangles, 54);
                    if (elementID == 543)
                    {
                        if (!PlayerProgress.IsUnlockAchievement(index1))
                        {
                            index1 = 55;
                        }
                        frame.x = frame.width * (index1 % 7);
                        frame.y = frame.height * Mathf.Floor(index1 / 7);
                    }
                    else
                    {
                        frame.y = frameMiddleY;
                        frame.x = frameMiddleX;
                    }
                    CreatePicture1x1MeshPart(new Rect(10 + rect.x + frame.width * fraction * 0.25f, rect.y + 4 + 76 * (1 - fraction), frame.width * (1 - fraction * 0.5f), 116 * (1 - fraction * 0.5f)), frame, Color.white, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 52, _triangles, 168);
                    CreatePicture9x9MeshPart(new Rect(rect.x, rect.y + 76 + 134 * (1 - fraction), rect.width, 66 + 58 * fraction), backRect, Color.white, _depth, _mulUV, _vertices, _colors, _uv, 32, _triangles, 108);
                    if (elementID == 543)
                    {
                        if (!PlayerProgress.IsUnlockAchievement(index2))
                        {
                            index2 = 55;
                        }
                        frame.x = frame.width * (index2 % 7);
                        frame.y = frame.height * Mathf.Floor(index2 / 7);
                    }
                    else
                    {
                        frame.y = frameBottomY;
                        frame.x = frameBottomX;
                    }
                    CreatePicture1x1MeshPart(new Rect(10 + rect.x + frame.width * 0.25f * (1 - fraction), rect.y + 80 + 134 * (1 - fraction), frame.width * 0.5f * (1 + fraction), 58 * (1 + fraction)), frame, Color.white, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 56, _triangles, 174);
                    if ((lables != null) && (Extensions.get_length(lables) == 3))
                    {
                        lables[0].rect = new Rect(rect.x + 170, rect.y + 16, 0, 0);
                        lables[0].SetText(topCaption, topColor, true);
                        lables[1].rect = new Rect(rect.x + 170, rect.y + 16 + 76 * (1 - fraction), 0, 0);
                        lables[1].SetText(middleCaption, Color.white, true);
                        lables[2].rect = new Rect(rect.x + 170, rect.y + 92 + 134 * (1 - fraction), 0, 0);
                        lables[2].SetText(bottomCaption, Color.white, true);
                    }
                }
                else
                {
                    if ((arrows != null) && (Extensions.get_length(arrows) == 3))
                    {
                        arrows[0].gameObject.active = false;
                        arrows[1].gameObject.active = false;
                        arrows[2].gameObject.active = false;
                    }
                    // In the second half, index0 is leaving the middle and moving up, index1 grows
                    // into the middle, and index2 enters at the bottom with height 66·fraction.
                    // Near the end of the list the new bottom slot stays transparent.
                    if (_value > elementCount - 1.5f)
                    {
                        bottomColor = new Color(0, 0, 0, 0);
                    }
                    else
                    {
                        // Mirrors the first-half fade: the bottom slot appears only as fraction
                        // nears 1, for example 0.9 gives alpha 0.33.
                        bottomColor = new Color(1, 1, 1, 1 - (1 - fraction) * 6.7f);
                    }
                    CreatePicture9x9MeshPart(new Rect(rect.x, rect.y + 76 * (1 - fraction), rect.width, 66 + 58 * (1 - fraction)), backRect, Color.white, _depth, _mulUV, _vertices, _colors, _uv, 0, _triangles, 0);
                    if (elementID == 543)
                    {
                        if (!PlayerProgress.IsUnlockAchievement(index0))
                        {
                            index0 = 55;
                        }
                        frame.x = frame.width * (index0 % 7);
                        frame.y = frame.height * Mathf.Floor(index0 / 7);
                    }
                    else
                    {
                        frame.y = frameTopY;
                        frame.x = frameTopX;
                    }
                    CreatePicture1x1MeshPart(new Rect(10 + rect.x + frame.width * fraction * 0.25f, rect.y + 4 + 76 * (1 - fraction), frame.width * (1 - fraction * 0.5f), 116 * (1 - fraction * 0.5f)), frame, Color.white, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 48, _triangles, 162);
                    CreatePicture9x9MeshPart(new Rect(rect.x, rect.y + 76 + 134 * (1 - fraction), rect.width, 66 + 58 * fraction), backRect, Color.white, _depth, _mulUV, _vertices, _colors, _uv, 16, _triangles, 54);
                    if (elementID == 543)
                    {
                        if (!PlayerProgress.IsUnlockAchievement(index1))
                        {
                            index1 = 55;
                        }
                        frame.x = frame.width * (index1 % 7);
                        frame.y = frame.height * Mathf.Floor(index1 / 7);
                    }
                    else
                    {
                        frame.y = frameMiddleY;
                        frame.x = frameMiddleX;
                    }
                    CreatePicture1x1MeshPart(new Rect(10 + rect.x + frame.width * 0.25f * (1 - fraction), rect.y + 80 + 134 * (1 - fraction), frame.width * 0.5f * (1 + fraction), 58 * (1 + fraction)), frame, Color.white, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 52, _triangles, 168);
                    CreatePicture9x9MeshPart(new Rect(rect.x, rect.y + 210 + 76 * (1 - fraction), rect.width, 66 * fraction), backRect, bottomColor, _depth, _mulUV, _vertices, _colors, _uv, 32, _triangles, 108);
                    if (elementID == 543)
                    {
                        if (!PlayerProgress.IsUnlockAchievement(index2))
                        {
                            index2 = 55;
                        }
                        frame.x = frame.width * (index2 % 7);
                        frame.y = frame.height * Mathf.Floor(index2 / 7);
                    }
                    else
                    {
                        frame.y = frameBottomY;
                        frame.x = frameBottomX;
                    }
                    CreatePicture1x1MeshPart(new Rect(10 + rect.x + frame.width * 0.25f * (2 - fraction), rect.y + 214 + 76 * (1 - fraction), frame.width * 0.5f * fraction, 58 * fraction), frame, bottomColor, _depth - 0.1f, _mulUV, _vertices, _colors, _uv, 56, _triangles, 174);
                    if ((lables != null) && (Extensions.get_length(lables) == 3))
                    {
                        lables[0].rect = new Rect(rect.x + 170, rect.y + 16 + 76 * (1 - fraction), 0, 0);
                        lables[0].SetText(topCaption, Color.white, true);
                        lables[1].rect = new Rect(rect.x + 170, rect.y + 92 + 134 * (1 - fraction), 0, 0);
                        lables[1].SetText(middleCaption, Color.white, true);
                        lables[2].rect = new Rect(rect.x + 170, rect.y + 226 + 76 * (1 - fraction), 0, 0);
                        lables[2].SetText(bottomCaption, bottomColor, true);
                    }
                }
            }
            // Vertices are assigned before triangles so that the indices are checked against the
            // full 60-vertex buffer.
            _mesh.vertices = _vertices;
            _mesh.colors = _colors;
            _mesh.uv = _uv;
            _mesh.triangles = _triangles;
        }
    }

    public override void SendMsg(int elementID, int value)
    {
        // Messages for other element IDs are passed to the base class.
        if (elementID == this.elementID)
        {
            // Stops any running snap so the new value is not overwritten by Render.
            _deltaTime = 0;
            if (value >= 0)
            {
                // A non-negative value selects an item by its offset index; for example 8 with
                // offset 5 selects position 3, clamped to the list.
                _value = Mathf.Clamp(value - elementOffset, 0, elementCount - 1);
            }
            else
            {
                // A negative value carries count·100 + offset as -(n+1); for example -1206 decodes
                // to 1205, giving offset 5 and count 12. An offset of 100 or more does not survive
                // the encoding.
                elementOffset = (0 - value - 1) % 100;
                elementCount = (0 - value - 1) / 100;
                _value = 0;
            }

            UpdateMesh();
        }
        else
        {
            base.SendMsg(elementID, value);
        }
    }

    public static void SetElementCountAndOffset(int elementID, int count, int offset)
    {
        // Encodes count and offset in the form SendMsg decodes and delivers it through the static
        // _manager to the list with this element ID; for example a count of 12 and offset of 5
        // send -1206.
        _manager.SendMsg(elementID, 0 - (count * 100 + offset) - 1);
    }

    public override void Main()
    {
    }
}
