/*
 * On player contact, adds 3 energy through the EnergyController on the object named Energy, then
 * removes the potion.
 */
using UnityEngine;

public class PotionController : MonoBehaviour {
	
  void OnTriggerEnter2D(Collider2D CollisionObject) {
    if (CollisionObject.CompareTag("Player")) {
      GameObject Energy = GameObject.Find("Energy");
      EnergyController Ec = Energy.GetComponent(typeof(EnergyController)) as EnergyController;
      Ec.ModifyEnergy(3);

      Destroy(gameObject);
    }
  }
}
