/// <summary>
/// Anything a shot or an attack can damage.
/// </summary>
public interface I_Damagable
{
    void ApplyDamage(float damageValue);
}
