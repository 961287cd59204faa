using UnityEngine;

/// <summary>
/// Player root: owns health, forwards per-frame movement and reports death to WorldManager.
/// </summary>
public class PlayerCharacter : MonoBehaviour, I_Damagable
{
    private WorldManager worldManager;

    public ParticleSystem hitParticle;

    private CharacterMovement characterMovement;
    private CharacterShooting characterShooting;

    private float currentHealth;
    private float baseHealth = 120;

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    // Method called to initilise player on Scene load
    private void Init()
    {
        worldManager = FindObjectOfType<WorldManager>();

        characterMovement = GetComponent<CharacterMovement>();
        characterShooting = GetComponentInChildren<CharacterShooting>();
        // Shooting is initialised here instead of in its own Start so it has this character set
        // before firing.
        characterShooting.Init();
        GetComponent<PlayerInventory>().Init();

        currentHealth = baseHealth;

        worldManager.UpdateHealthUI(currentHealth, baseHealth);
    }

    public WorldManager GetWorldManager()
    {
        return worldManager;
    }

    // Update is called once per frame
    void Update()
    {
        characterMovement.MovementChecks();
    }

    /// <summary>
    /// Gets the current Health of the character
    /// </summary>
    public float GetCurrentHealth()
    {
        return currentHealth;
    }

    public float GetMaxHealth()
    {
        return baseHealth;
    }

    /// <summary>
    /// Using interface I_Damagable has ability to be damaged
    /// </summary>
    public void ApplyDamage(float damageValue)
    {
        Debug.Log("Player Taken Damage: " + damageValue);
        currentHealth -= damageValue;

        hitParticle.Play();
        worldManager.UpdateHealthUI(currentHealth, baseHealth);

        // Health may go negative; PlayerKilled runs before the object is destroyed so WorldManager
        // still sees the call.
        if (currentHealth <= 0) // Player Dead
        {
            worldManager.PlayerKilled();
            Destroy(gameObject);
        } 
    }

}
