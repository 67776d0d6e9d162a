/*
 * Moves a 2D character by reading static button flags in FixedUpdate. Each physics tick it tests
 * for ground, ramps horizontal speed, flips facing, jumps, and starts timed weapon swings that
 * spawn a short-lived weapon object. Coroutines restore state after a swing and after a hit.
 * Trigger callbacks and PoisonHit set the hit animation flag and play sounds.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour {

  public LayerMask WhatIsGround;
  public Transform GroundCheck;
  public GameObject Weapon;
  public AudioSource[] Sounds;
  public AudioSource JumpSound, SwingSound, HitSound, PotionSound;

  public float JumpForce = 150f, WeaponTiming = 0.25f;
  /// <summary>
  /// AccelerationRate stays between -1 and 1 and is multiplied by MaxSpeed to give horizontal
  /// velocity. MaxSpeed drops to 0 during a swing.
  /// </summary>
  private float MaxSpeed = 1f, TimeToFullSpeed = 0.5f, AccelerationRate;
  /// <summary>
  /// WeaponIsDestroyed is true while no swing is running. It gates new attacks and decides whether
  /// an enemy contact counts as a hit.
  /// </summary>
  private bool FacingRight = true, WeaponIsDestroyed = true, Grounded;
  private readonly float GroundRadius = 0.01f;

  private Animator MyAnimation;


  void Start() {
    MyAnimation = GetComponent<Animator>();
    // Needs at least four AudioSource components on this object, in jump, swing, hit, potion
    // order.
    Sounds = GetComponents<AudioSource>();
    JumpSound = Sounds[0];
    SwingSound = Sounds[1];
    HitSound = Sounds[2];
    PotionSound = Sounds[3];
  }


  void FixedUpdate() {
    Grounded = Physics2D.OverlapCircle(GroundCheck.position, GroundRadius, WhatIsGround);
    MyAnimation.SetBool("PlayerIsGrounded", Grounded);
    MyAnimation.SetFloat("VerticalSpeed", rigidbody2D.velocity.y);
    MyAnimation.SetFloat("HorizontalSpeed", Mathf.Abs(AccelerationRate));

    // Step per physics tick that takes the rate from 0 to full in TimeToFullSpeed seconds. For
    // example, a 0.02 s tick and 0.5 s give 0.04 per tick, so full speed comes after 25 ticks.
    float deltaV = Time.fixedDeltaTime / TimeToFullSpeed;

    if (ButtonRightController.ButtonRightPressed) {
      // Right takes priority over left. Pressing against the current motion steps twice as fast,
      // so a reversal brakes quickly before normal acceleration resumes.
      if (AccelerationRate >= 0f)
        AccelerationRate = Mathf.Min(1f, AccelerationRate + deltaV);
      else
        AccelerationRate = Mathf.Min(1f, AccelerationRate + 2f * deltaV);
    } else if (ButtonLeftController.ButtonLeftPressed) {
      if (AccelerationRate <= 0f)
        AccelerationRate = Mathf.Max(-1f, AccelerationRate - deltaV);
      else
        AccelerationRate = Mathf.Max(-1f, AccelerationRate - 2f * deltaV);
    } else if (AccelerationRate >= 0f)
      AccelerationRate = Mathf.Max(0f, AccelerationRate - deltaV);
    else
      AccelerationRate = Mathf.Min(0f, AccelerationRate + deltaV);
      
    
    // Only x is set; y is kept so gravity and jump force still act.
    rigidbody2D.velocity = new Vector2(AccelerationRate * MaxSpeed, rigidbody2D.velocity.y);

    // Flips when right is held while facing left, or when only left is held while facing right,
    // matching right's priority.
    if (ButtonRightController.ButtonRightPressed && !FacingRight || !ButtonRightController.ButtonRightPressed && ButtonLeftController.ButtonLeftPressed && FacingRight)
      Flip();

    if (Grounded && ButtonJumpController.ButtonJumpPressed) {
      // The flag is consumed, so one press gives one jump.
      ButtonJumpController.ButtonJumpPressed = false;
      Grounded = false;
      MyAnimation.SetBool("PlayerIsGrounded", false);
      rigidbody2D.AddForce(new Vector2(0f, JumpForce));
      JumpSound.Play();
    }

    // In the air a jump press is dropped, not buffered. MaxSpeed is reset to 1, so an airborne
    // swing stops movement for at most one tick.
    if (!Grounded) {
      ButtonJumpController.ButtonJumpPressed = false;
      MaxSpeed = 1f;
    }

    // The two attack branches differ only in which side the weapon spawns on. Each clears the
    // press and WeaponIsDestroyed, so at most one runs per tick.
    if (FacingRight && WeaponIsDestroyed && ButtonAttackController.ButtonAttackPressed) {
      ButtonAttackController.ButtonAttackPressed = false;
      WeaponIsDestroyed = false;
      MyAnimation.SetBool("WeaponAnimationIs", true);
      MaxSpeed = 0f;
      SwingSound.Play();

      GameObject MyWeapon = Instantiate(Weapon) as GameObject;
      MyWeapon.transform.position = new Vector2(transform.position.x + 0.2f, transform.position.y - 0.15f);
      // Parenting to the object named "Player" makes the weapon follow the character.
      MyWeapon.transform.parent = GameObject.Find("Player").transform;

      // The weapon and the swing state both end after WeaponTiming.
      Destroy(MyWeapon, WeaponTiming);
      StartCoroutine(WaitForWeaponDestroy());
    }
    if (!FacingRight && WeaponIsDestroyed && ButtonAttackController.ButtonAttackPressed) {
      ButtonAttackController.ButtonAttackPressed = false;
      WeaponIsDestroyed = false;
      MyAnimation.SetBool("WeaponAnimationIs", true);
      MaxSpeed = 0f;
      SwingSound.Play();
      
      GameObject MyWeapon = Instantiate(Weapon) as GameObject;
      MyWeapon.transform.position = new Vector2(transform.position.x - 0.2f, transform.position.y - 0.15f);
      MyWeapon.transform.parent = GameObject.Find("Player").transform;
      
      Destroy(MyWeapon, WeaponTiming);
      StartCoroutine(WaitForWeaponDestroy());
    }
  }


  /// <summary>
  /// Allows the next attack, restores speed and discards any attack press made during the swing.
  /// </summary>
  IEnumerator WaitForWeaponDestroy() {
    yield return new WaitForSeconds(WeaponTiming);
    WeaponIsDestroyed = true;
    MyAnimation.SetBool("WeaponAnimationIs", false);
    MaxSpeed = 1f;
    ButtonAttackController.ButtonAttackPressed = false;
  }

  void Flip() {
    FacingRight = !FacingRight;
    Vector3 TheScale = transform.localScale;
    TheScale.x *= -1;
    transform.localScale = TheScale;
  }

  void OnTriggerEnter2D(Collider2D CollisionObject) {
    // Enemy contact during a swing is ignored. Contact with anything other than an enemy or poison
    // clears the hit flag at once.
    if (CollisionObject.CompareTag("Enemy")) {
      if (CollisionObject.CompareTag("Enemy") && !WeaponIsDestroyed)
        return;
      else {
        StartCoroutine(ResetPlayerOriginalState());
        MyAnimation.SetBool("PlayerGotHit", true);
        HitSound.Play();
      }
    } else if (!CollisionObject.CompareTag("Poison"))
      MyAnimation.SetBool("PlayerGotHit", false);

    if (CollisionObject.CompareTag("Potion"))
      PotionSound.Play();
  }

  /// <summary>
  /// Runs every tick of overlap, so staying on an enemy replays the hit sound and coroutine.
  /// </summary>
  void OnTriggerStay2D(Collider2D CollisionObject) {
    if (CollisionObject.CompareTag("Enemy")) {
      if (CollisionObject.CompareTag("Enemy") && !WeaponIsDestroyed)
        return;
      else {
        StartCoroutine(ResetPlayerOriginalState());
        MyAnimation.SetBool("PlayerGotHit", true);
        HitSound.Play();
      }
    } else if (!CollisionObject.CompareTag("Poison"))
      MyAnimation.SetBool("PlayerGotHit", false);
  }

  /// <summary>
  /// The triggers skip poison-tagged contacts, so they don't clear the flag set here.
  /// </summary>
  public void PoisonHit() {
    StartCoroutine(ResetPlayerOriginalState());
    MyAnimation.SetBool("PlayerGotHit", true);
    HitSound.Play();
  }

  /// <summary>
  /// Clears the hit flag 0.3 s later.
  /// </summary>
  IEnumerator ResetPlayerOriginalState() {
    yield return new WaitForSeconds(0.3f);
    MyAnimation.SetBool("PlayerGotHit", false);
  }
}
