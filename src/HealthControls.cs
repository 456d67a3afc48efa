/*
 * Forwards the health and ammo-circle values to GameElements.@object as health and armor, rounding
 * each up, so 2.1 becomes 3.
 */
using UnityEngine;

public class HealthControls : MonoBehaviour  {

     public GUITexture healthCircle;
     public GUITexture ammoCircle;

        public virtual void changeHealthCircleColor(float healthPoints)
        {
            GameElements.@object.SetHealth((int) Mathf.Ceil(healthPoints));
        }

        public virtual void changeAmmoCircleColor(float ammoPoints)
        {
            GameElements.@object.SetArmor((int)Mathf.Ceil(ammoPoints));
        }

    public virtual void Main()
    {
    }

}
