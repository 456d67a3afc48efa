using UnityEngine;

[System.Serializable]
public class FollowTransform : MonoBehaviour
{
    public Transform targetTransform;

    private Transform thisTransform;

    // Use this for initialization
    public virtual void Start()
    {
        thisTransform = transform;
    }

    // Update is called once per frame
    public virtual void LateUpdate()
    {
        // Runs after every Update, so this copies the target's final position for the frame.
        if (targetTransform != null)
            thisTransform.position = targetTransform.position;
    }
}
