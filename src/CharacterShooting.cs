/*
 * Aims a gun child at the mouse each frame and, on left click, fires a hitscan ray if the world
 * stock holds ammo, damaging the first I_Damagable hit and spending one round whether or not
 * anything was struck. playerCharacter is set only in Init, which PlayerCharacter calls during its
 * setup.
 */
using UnityEngine;

public class CharacterShooting : MonoBehaviour
{
    private PlayerCharacter playerCharacter;

    public ParticleSystem gunshotParticle;

    [SerializeField]
    private GameObject pointer;
    [SerializeField]
    private float baseDamage = 50;

    public void Init()
    {
        playerCharacter = GetComponentInParent<PlayerCharacter>();
    }

    void Update()
    {
        Vector3 targetPos = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
        // Angle from the gun's screen position to the cursor: a cursor straight above gives
        // atan2(y, 0) = 90 degrees, applied as a turn about z.
        float angle = Mathf.Atan2(targetPos.y, targetPos.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        if (Input.GetMouseButtonDown(0))
        {
            if(playerCharacter.GetWorldManager().GetAvailableResources().ammo > 0)
            {
                gunshotParticle.Play();

                RaycastHit rayHit;
                Ray ray = new Ray(transform.position, -pointer.transform.right);
                Debug.DrawRay(transform.position, -pointer.transform.right * 10, Color.red, 5);
                if (Physics.Raycast(ray, out rayHit, 11))
                {
                    I_Damagable hitObject = rayHit.transform.GetComponent<I_Damagable>();
                    if(hitObject != null)
                    {
                        hitObject.ApplyDamage(baseDamage);
                    }
                }

                playerCharacter.GetWorldManager().RemoveResources(Nomad.Structures.RESOURCE_TYPES.AMMO, 1);
            }
            else
            {
                Debug.Log("Out of Ammo");
            }
        }
    }
}
