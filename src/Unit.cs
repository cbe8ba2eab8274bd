/*
 * Holds combat numbers: per-object fields for a unit's own HP, MP and damage, plus static fields
 * for the player, boar and goblin that keep their values across scene loads. The damage methods
 * subtract and return true once HP reaches zero or below. Healing and MP methods change the static
 * player values and clamp them, either to this object's maxHP and maxMP or to a fixed 100. The
 * reset methods set the statics back to their starting numbers.
 */
using UnityEngine;

public class Unit : MonoBehaviour
{
    public string unitName;
    public int damage;

    public int maxHP;
    public int currentHP;

    public int maxMP;
    public int currentMP;

    /// <summary>
    /// Static, so the player's HP and MP carry from one battle scene to the next; resetPlayerValues
    /// puts both back to 100.
    /// </summary>
    public static int playerCurrentHP = 100;
    public static int playerCurrentMP = 100;

    public static int boarCurrentHP = 60;
    public static int goblinCurrentHP = 100;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void resetEnemyHealths()
    {
        boarCurrentHP = 60;
        goblinCurrentHP = 100;
    }
    public void resetPlayerValues()
    {
        playerCurrentHP =100;
        playerCurrentMP =100;
    }

    /// <summary>
    /// HP is not floored at zero. For example, 10 HP taking 25 leaves -15 and returns true.
    /// </summary>
    public bool PlayerTakeDamage(int dmg)
    {
        playerCurrentHP -= dmg;
        if (playerCurrentHP <= 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    public bool BoarTakeDamage(int dmg)
    {
        boarCurrentHP -= dmg;
        if (boarCurrentHP <= 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool GoblinTakeDamage(int dmg)
    {
        goblinCurrentHP -= dmg;
        if (goblinCurrentHP <= 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public bool TakeDamage(int dmg)
    {
        currentHP -= dmg;
        if(currentHP <= 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Raises the shared player HP but caps it at this object's maxHP, so the result depends on
    /// which Unit it is called on. For example, 90 HP healed by 30 with maxHP 100 ends at 100.
    /// </summary>
    public void Heal(int amount)
    {
        playerCurrentHP += amount;
        if(playerCurrentHP > maxHP)
        {
            playerCurrentHP = maxHP;
        }
    }

    public void Heal2(int amount)
    {
        playerCurrentHP += amount;
        if(playerCurrentHP > 100)
        {
            playerCurrentHP = 100;
        }
        Debug.Log("player Health is now: " + playerCurrentHP.ToString());
    }
    public void MPCharge(int amount)
    {
        playerCurrentMP += amount;
        if(playerCurrentMP > maxMP)
        {
            playerCurrentMP = maxMP;
        }
    }

    public void MPCharge2(int amount)
    {
        playerCurrentMP += amount;
        if(playerCurrentMP > 100)
        {
            playerCurrentMP = 100;
        }
        Debug.Log("Unit MP: " + playerCurrentMP.ToString());
    }
    /// <summary>
    /// Floors MP at 0. For example, 10 MP spending 25 leaves 0.
    /// </summary>
    public void UseMP(int amount)
    {
        playerCurrentMP -= amount;
        if(playerCurrentMP < 0)
        {
            playerCurrentMP = 0;
        }
    }
}
