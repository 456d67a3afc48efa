/*
 * Each frame, shows the name of the target currently chosen by the rotate joystick in this label
 * and positions the label on screen just above that target, or clears the label when there is no
 * target.
 */
using System;
using UnityEngine;

[Serializable]
public class TargetName : MonoBehaviour
{
    private amGUILabel _guiLabel;
    private JoystickRotate1 _rotateJoystick;
    private Transform _oldTarget;

    public void Start()
    {
        _guiLabel = (amGUILabel)GetComponent(typeof(amGUILabel));
        _guiLabel.SetText(string.Empty);
    }

    public void LateUpdate()
    {
        // The joystick is looked up lazily, and the method returns until one exists in the scene.
        if (!_rotateJoystick)
        {
            _rotateJoystick = (JoystickRotate1)FindObjectOfType(typeof(JoystickRotate1));
            if (!_rotateJoystick) return;
        }
        if (_oldTarget != _rotateJoystick.currentTarget) _oldTarget = _rotateJoystick.currentTarget;
        if (!_oldTarget)
        {
            _guiLabel.SetText(string.Empty);
        }
        else
        {
            _guiLabel.SetText(_oldTarget.name, new Color(0.5176471f, 1f, 0.3137255f), false);
            // Moves a point near the target into screen space, subtracts half the screen size so
            // the origin is at the centre, and scales by the GUI pixel size and multiplier.
            transform.localPosition = (Camera.main.WorldToScreenPoint(_oldTarget.position + new Vector3(0f, 0.3f, 1f)) - 0.5f * new Vector3(amGUIManager.SCREEN_WIDTH, amGUIManager.SCREEN_HEIGHT)) * amGUIManager.PIXEL_SIZE * amGUIManager.iPhoneMul;
            Vector3 position = transform.localPosition;
            position.z = 0f;
            transform.localPosition = position;
            // Shifts the label left by its own centre offset so the text is centred horizontally
            // over the target.
            float centeredX = transform.localPosition.x - _guiLabel.GetCenterX() * amGUIManager.PIXEL_SIZE;
            position = transform.localPosition;
            position.x = centeredX;
            transform.localPosition = position;
        }
    }
}
