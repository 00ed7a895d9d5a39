// Stand-in replacement of the weapon system's WeaponLauncher: Shoot() fires one hit-scan shot along the launcher's forward.
using UnityEngine;

public class WeaponLauncher : MonoBehaviour
{
    /// <summary>Damage sent to what a shot hits (DamageManagerForW.ApplyDamageSpecific takes an int).</summary>
    public int Damage = 10;
    /// <summary>Range of a shot.</summary>
    public float Distance = 1000f;

    /// <summary>
    /// The first collider along transform.forward that is outside the shooter's own hierarchy
    /// (transform.root) is sent ApplyDamageSpecific(Damage). A disabled launcher does not fire.
    /// </summary>
    public void Shoot()
    {
        if (!enabled)
            return;
        RaycastHit[] hits = Physics.RaycastAll(transform.position, transform.forward, Distance);
        Collider target = null;
        float nearest = float.MaxValue;
        foreach (RaycastHit hit in hits)
        {
            if (hit.collider == null || hit.collider.transform.IsChildOf(transform.root) || hit.distance >= nearest)
                continue;
            target = hit.collider;
            nearest = hit.distance;
        }
        if (target != null)
            target.gameObject.SendMessage("ApplyDamageSpecific", Damage, SendMessageOptions.DontRequireReceiver);
    }
}
