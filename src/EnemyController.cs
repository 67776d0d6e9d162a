/*
 * Drives one enemy that walks toward the "/Player" object when it comes within TriggerDistance and
 * turns its sprite by the sign of its x scale. A "Weapon" trigger plays the death animation and
 * sound, pushes the enemy back and destroys it 0.3 s later. Touching the player pushes the player
 * in the enemy's facing direction and takes 3 energy from the "Energy" object's EnergyController.
 * PlayerCanTakeDamage blocks further hits until a 0.3 s coroutine sets it again.
 */
using UnityEngine;
using System.Collections;

public class EnemyController : MonoBehaviour {

	public float MoveSpeed = 0.1f;
	public float TriggerDistance = 1.0f;
	public Transform Target;
	private float Distance;
	/// <summary>
	/// Flip reads this to pick the scale, so callers set it before calling Flip.
	/// </summary>
	private  bool FacingRight = true;
	private Transform MyTransform;
	private bool PlayerCanTakeDamage;
	private Animator MyAnimation;

	// Awake is called when GameObject is initialized.
	void Awake () {
		
		MyTransform = transform;
	}

	// Use this for initialization
	void Start () {

		Target = GameObject.Find("/Player").transform;
		MyAnimation = GetComponent<Animator>();
		// Starting as left-facing makes the Flip below negate the x scale.
		FacingRight = false;
		PlayerCanTakeDamage = true;
		Flip ();
	}
	
	// FixedUpdate is called one per fixed frame-rate frame.
	void FixedUpdate (){
		Distance = Vector3.Distance (Target.position, MyTransform.position);
		// Cleared every step, so the walk animation stops when the player is out of range or at
		// the same x.
		MyAnimation.SetBool("EnemyWalkAnimationIs", false);
		if(Target.position.x < MyTransform.position.x && Distance < TriggerDistance){
			MyAnimation.SetBool("EnemyWalkAnimationIs", true);
			// transform.right ignores the negative scale, so subtracting always moves left; at 0.1
			// speed and a 0.02 s step that is 0.002 units per step.
			MyTransform.position -= MyTransform.right * MoveSpeed * Time.fixedDeltaTime;
			// Flip runs only when the facing changes, not every step.
			if (FacingRight){
				FacingRight = false;
				Flip ();
			}
		} else if (Target.position.x > MyTransform.position.x && Distance < TriggerDistance){
			MyAnimation.SetBool("EnemyWalkAnimationIs", true);
			MyTransform.position += MyTransform.right * MoveSpeed * Time.fixedDeltaTime;
			if (!FacingRight){
				FacingRight = true;
				Flip ();
			}
		}
	}

	// Flip the GameObject.
	void Flip(){
		// Turning left negates x; turning right restores its absolute value.
		if (!FacingRight){
			Vector3 TempScale = transform.localScale;
			TempScale.x *= -1;
			transform.localScale = TempScale;
		} else if (FacingRight){
			Vector3 TempScale = transform.localScale;
			TempScale.x = Mathf.Abs(TempScale.x);
			transform.localScale = TempScale;
		}
	}

	// Called when the GameObject collides with another GameObject.
	void OnTriggerEnter2D(Collider2D CollisionObject){

		if(CollisionObject.CompareTag("Weapon")){
			MyAnimation.SetBool("EnemyDeathAnimationIs", true);
			audio.Play ();
			StartCoroutine(WaitForEnemyDestroy());
			// The push is opposite the facing direction, away from the player the enemy was
			// walking toward.
			if (FacingRight){
				rigidbody2D.AddForce(new Vector2(-25.0f, 0.0f));
			} else if (!FacingRight){
				rigidbody2D.AddForce(new Vector2(25.0f, 0.0f));
			}
		}

		if(CollisionObject.CompareTag("Player")){
			// The flag is cleared first, so only one hit registers until ResetPlayerOriginalState
			// sets it again.
			if (FacingRight && PlayerCanTakeDamage){
				PlayerCanTakeDamage = false;
				Target.rigidbody2D.AddForce(new Vector2(500.0f, 0.0f));
				StartCoroutine(ResetPlayerOriginalState());
				GameObject Energy = GameObject.Find("Energy");
				EnergyController Ec = (EnergyController)Energy.GetComponent(typeof(EnergyController));
				Ec.ModifyEnergy(-3);
			} else if (!FacingRight && PlayerCanTakeDamage){
				PlayerCanTakeDamage = false;
				Target.rigidbody2D.AddForce(new Vector2(-500.0f, 0.0f));
				StartCoroutine(ResetPlayerOriginalState());
				GameObject Energy = GameObject.Find("Energy");
				EnergyController Ec = (EnergyController)Energy.GetComponent(typeof(EnergyController));
				Ec.ModifyEnergy(-3);
			}
		}
	}

	// Called when the GameObject keep collides with another GameObject.
	void OnTriggerStay2D(Collider2D CollisionObject){
		
		// Repeats the hit from OnTriggerEnter2D, so a player who stays in contact is hit again
		// each time the 0.3 s cooldown ends.
		if(CollisionObject.CompareTag("Player")){
			if (FacingRight && PlayerCanTakeDamage){
				PlayerCanTakeDamage = false;
				Target.rigidbody2D.AddForce(new Vector2(500.0f, 0.0f));
				StartCoroutine(ResetPlayerOriginalState());
				GameObject Energy = GameObject.Find("Energy");
				EnergyController Ec = (EnergyController)Energy.GetComponent(typeof(EnergyController));
				Ec.ModifyEnergy(-3);
			} else if (!FacingRight && PlayerCanTakeDamage){
				PlayerCanTakeDamage = false;
				Target.rigidbody2D.AddForce(new Vector2(-500.0f, 0.0f));
				StartCoroutine(ResetPlayerOriginalState());
				GameObject Energy = GameObject.Find("Energy");
				EnergyController Ec = (EnergyController)Energy.GetComponent(typeof(EnergyController));
				Ec.ModifyEnergy(-3);
			}
		}
	}

	// Wait for an amount of time before destroy the GameObject.
	IEnumerator WaitForEnemyDestroy() {
		yield return new WaitForSeconds(0.3f);
		PlayerCanTakeDamage = true;
		Destroy(gameObject);
	}

	// Wait for an amount of time before allow the player to take damage again.
	IEnumerator ResetPlayerOriginalState() {
		// Shares the flag with WaitForEnemyDestroy; each hit starts its own timer.
		yield return new WaitForSeconds(0.3f);
		PlayerCanTakeDamage = true;
	}
}
