/*
 * Runs an endless side-scroller spawner: Start picks a random background sprite and launches five
 * self-restarting coroutines for clouds, two star layers, buildings and hangers. Each coroutine
 * waits its delay, instantiates a random prefab 12 to 24 units ahead of this object's x, tags it
 * with a SpawnedObject pointing back here, then starts a fresh copy of itself. Buildings and
 * hangers take a fixed y from a name-keyed offset table, and everything else gets y 0. Update
 * drags the top and bottom transforms along with this object's x.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndlessGenerator : MonoBehaviour {
  private Vector3 startPos;
  public Transform bottom;
  public Transform top;

  public GameObject[] buildings;
  public GameObject[] clouds;
  public GameObject[] hangers;
  public GameObject[] middlers;
  public GameObject[] stars;
  public GameObject buildingsParallaxGroup;
  public GameObject starsParallaxGroup1;
  public GameObject starsParallaxGroup2;
  public SpriteRenderer backgroundSprite;
  public Sprite[] backgroundSprites;

  /// <summary>
  /// Spawn x lies in [12, 24] units ahead, because the maximum is twice this value.
  /// </summary>
  private float minSpawnDistance = 12.0f;
  private Dictionary<string, float> buildingOffsets = new Dictionary<string, float>();
  private Dictionary<string, float> hangerOffsets = new Dictionary<string, float>();

  void Start() {
    startPos = transform.position;
    LoadOffsets();
    StartCoroutine("SpawnClouds");
    StartCoroutine(SpawnObjects(stars, null, starsParallaxGroup1, 2.0f));
    StartCoroutine(SpawnObjects(stars, null, starsParallaxGroup2, 2.0f));
    StartCoroutine(SpawnObjects(buildings, buildingOffsets, buildingsParallaxGroup, 2.0f));
    StartCoroutine(SpawnObjects(hangers, hangerOffsets, buildingsParallaxGroup, 3.0f));

    var idx = Random.Range(0, backgroundSprites.Length);
    backgroundSprite.sprite = backgroundSprites[idx];
  }

  void Update() {
    // Only x follows this object, y stays fixed, and the two-argument Vector3 sets z to 0.
    bottom.transform.position = new Vector3(transform.position.x, bottom.transform.position.y);
    top.transform.position = new Vector3(transform.position.x, top.transform.position.y);
  }

  /// <summary>
  /// Every prefab name in buildings and hangers needs a key here, or the dictionary lookup in
  /// SpawnObjects throws.
  /// </summary>
  void LoadOffsets() {
    buildingOffsets["TreeSmall"] = -1.315827f;
    buildingOffsets["TreeBig"] = -0.9578f;
    buildingOffsets["TallBuilding"] = -0.6663f;
    buildingOffsets["SmallBuilding"] = -2.6244f;
    buildingOffsets["Pig"] = -3.043689f;
    buildingOffsets["MediumBuilding"] = -2.2977f;
    hangerOffsets["Spike"] = 3.667f;
    hangerOffsets["Sign"] = 3.689248f;
    hangerOffsets["Vine"] = 3.4861f;
    hangerOffsets["Worker"] = 3.6986f;
  }
  IEnumerator SpawnObjects(GameObject[] objects, Dictionary<string, float> offsets, GameObject parentObject, float delay) {
    yield return new WaitForSeconds(delay);
    // The integer overload excludes the upper bound, so every index is valid for a non-empty
    // array.
    var objectIndex = Random.Range(0, objects.Length);
    float maxSpawnDistance = minSpawnDistance * 2;
    Vector3 pos = Vector3.zero;
    pos.y = Random.Range(-1.6f, 3.5f);
    pos.x = Random.Range(minSpawnDistance, maxSpawnDistance) + transform.position.x;
    var newObject = Instantiate(objects[objectIndex], pos, Quaternion.Euler(Vector3.zero)) as GameObject;
    // Unity names clones with a "(Clone)" suffix, so the prefab's name is copied back before it is
    // used as the offset key.
    newObject.name = objects[objectIndex].name;
    float ypos = 0.0f;
    if (offsets != null) {
      ypos = offsets[newObject.name];
    }

    // The random y drawn above only affects the Instantiate position, and the final local y is the
    // offset value or 0.
    pos.y = ypos;
    if (parentObject != null) {
      newObject.transform.parent = parentObject.transform;
    }
    newObject.transform.localPosition = pos;
    var s = newObject.AddComponent(typeof(SpawnedObject)) as SpawnedObject;
    s.endlessTransform = transform;

    // A new coroutine takes over and this one ends, so the chain spawns one object per delay
    // without growing the stack.
    StartCoroutine(SpawnObjects(objects, offsets, parentObject, delay));
    yield return null;
  }
  IEnumerator SpawnClouds() {
    yield return new WaitForSeconds(2.0f);
    // The integer overload returns 1 or 2 clouds per round.
    var numClouds = Random.Range(1, 3);
    for (var i = 0; i < numClouds; i++) {
      var objectIndex = Random.Range(0, clouds.Length);
      float maxSpawnDistance = minSpawnDistance * 2;
      Vector3 pos = Vector3.zero;
      pos.y = Random.Range(-1.6f, 3.5f);
      pos.x = Random.Range(minSpawnDistance, maxSpawnDistance) + transform.position.x;
      var newCloud = Instantiate(clouds[objectIndex], pos, Quaternion.Euler(Vector3.zero)) as GameObject;
      var s = newCloud.AddComponent(typeof(SpawnedObject)) as SpawnedObject;
      s.endlessTransform = transform;
    }
    StartCoroutine("SpawnClouds");
    yield return null;
  }
}
