/*
 * When the player enters this trigger, plays the player's hit reaction, subtracts 3 energy through
 * the object named Energy, and removes the poison.
 */
using UnityEngine;

public class PoisonController : MonoBehaviour {

  void OnTriggerEnter2D(Collider2D CollisionObject) {
    if (CollisionObject.CompareTag("Player")) {
      CollisionObject.gameObject.GetComponent<PlayerController>().PoisonHit();

      GameObject Energy = GameObject.Find("Energy");
      EnergyController Ec = Energy.GetComponent(typeof(EnergyController)) as EnergyController;
      Ec.ModifyEnergy(-3);

      Destroy(gameObject);
    }
  }
}
