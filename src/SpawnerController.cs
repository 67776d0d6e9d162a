/*
 * Bobs up and down and spawns a random prefab at its position on an interval that shrinks toward
 * 1.8 seconds.
 */
using UnityEngine;

public class SpawnerController : MonoBehaviour {

  public GameObject[] RandomMultipleGameObject;
  public float MoveSpeed = 0.1f, MoveDistance = 0.25f;
  public float TimeLeftUntilSpawn = 0.25f, SecondsBetweenSpawn = 3.25f;

  private float NewYPosition;
  public float StartTime;


  void SpawnRandomObject() {
    // The index runs from 0 to 5, so the array needs at least six entries.
    int RandomIndex =  Random.Range(0, 6);
    GameObject TheObject =  Instantiate(RandomMultipleGameObject[RandomIndex]) as GameObject;
    TheObject.transform.position = transform.position;
  }

  void Update() {
    // PingPong sets y to a value between 0 and MoveDistance.
    NewYPosition = Mathf.PingPong(Time.timeSinceLevelLoad * MoveSpeed, MoveDistance);
    transform.position = new Vector3(transform.position.x, NewYPosition, transform.position.z);

    TimeLeftUntilSpawn = Time.timeSinceLevelLoad - StartTime;
    if (TimeLeftUntilSpawn >= SecondsBetweenSpawn) {
      // Backdating StartTime shortens the next wait; a 3.25 s interval gives about 2.9–3.0 s.
      StartTime = Time.timeSinceLevelLoad - Random.Range(0.25f, 0.35f);
      TimeLeftUntilSpawn = 0f;
      SpawnRandomObject();
    }

    // The interval shrinks per frame, not per second.
    SecondsBetweenSpawn -= 0.000165f;
    if (SecondsBetweenSpawn <= 1.8f)
      SecondsBetweenSpawn = 1.8f;
  }
}
