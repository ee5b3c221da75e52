/*
 * Moves one racer each frame while RaceManager.StartRace is set. Nitro moves toward its target at
 * 80 per second. Once it reaches the target, the target drops to 0 and nitro drains at the same
 * rate. For example, a target of 40 takes 0.5 s to reach, adds 4 to the speed and then drains over
 * the next 0.5 s. Only the player's bike steers, sideways at 5 units per second at full steer.
 */
using UnityEngine;

/// <summary>A racer's bike: rides forward at its top speed plus a nitro bonus; the player's bike also steers.</summary>
public class Bike : MonoBehaviour
{
    public float topSpeed = 20, speed, nitrolevel;
    public GameObject[] rocket;
    public GameObject mine;
    float targetNitro;

    public void SetTargetNitro(float target)
    {
        targetNitro = target;
    }
    void Update()
    {
        if (!RaceManager.StartRace)
            return;
        nitrolevel = Mathf.MoveTowards(nitrolevel, targetNitro, 80 * Time.deltaTime);
        if (nitrolevel == targetNitro)
            targetNitro = 0;
        speed = topSpeed + nitrolevel / 10;
        float steer = 0;
        if (this == RaceManager.instance.curBike)
        {
            InputManager input = InputManager.Instance;
            // Holding both buttons cancels to 0, while tilt gives any x value unclamped.
            steer = GameData.isGravity ? Input.acceleration.x : (input.buttonRightPressed ? 1 : 0) - (input.buttonLeftPressed ? 1 : 0);
        }
        Vector3 p = transform.position;
        transform.position = new Vector3(p.x + steer * 5 * Time.deltaTime, p.y, p.z + speed * Time.deltaTime);
    }
    public void Shoot(int type)
    {
        Instantiate(rocket[type], transform.position, transform.rotation);
    }
    public void PutMine()
    {
        Instantiate(mine, transform.position, transform.rotation);
    }
}
