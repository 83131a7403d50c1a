/// <summary>
/// Enemy stats: damage, ranged damage, health, power, reward and speed.
/// </summary>
public class EnemyBase : HumanBase
{
    public int damage;
    public int rangedDamage;
    public int health;
    public int power;
    public int reward;
    public float speed;
}
