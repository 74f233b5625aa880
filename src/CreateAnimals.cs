/*
 * Spawns animals ahead of the runner from per-prefab object pools. A coroutine loads every prefab
 * under Resources/Animals, makes one inactive copy of each, then sets hasPoolInit. After
 * StartCreateAnimal, Update places at most one animal per frame in a random lane until the
 * farthest one is at least fogDistance ahead of this object. The spacing between animals comes
 * from the option panel's difficulty slider.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class CreateAnimals : MonoBehaviour
{
    private Transform trans;
    private float timer;

    /// <summary>
    /// Slider value 0 gives 6 units between animals, 1 gives 3, and any other value gives 1.5.
    /// </summary>
    private float AnimalSpace
    {
        get
        {
            if (SceneRunningBunny.instance.panelOption.slider.value == 0)
            {
                return 6f;
            }
            if (SceneRunningBunny.instance.panelOption.slider.value == 1)
            {
                return 3f;
            }
            return 1.5f;
        }
    }

    private Object[] prefabs;

    private bool canCreateAnimal;

    private void Awake()
    {
        trans = transform;

        StartCoroutine(InitAnimalsPool());
    }

    private bool hasPoolInit;

    string[] prefabNames;

    Dictionary<string, Object> prefabsDic;
    Dictionary<string, List<GameObject>> animalsPool;

    IEnumerator InitAnimalsPool()
    {
        if (animalsPool == null)
        {
            Object[] prefabs = Resources.LoadAll("Animals", typeof(GameObject));

            prefabNames = new string[prefabs.Length];

            prefabsDic = new Dictionary<string, Object>();

            animalsPool = new Dictionary<string, List<GameObject>>();

            for (int i = 0; i < prefabs.Length; i++)
            {
                GameObject animal = Instantiate(prefabs[i], Vector3.zero, Quaternion.identity) as GameObject;
                // Yields once per prefab, spreading the instantiation over several frames.
                yield return animal;
                animal.gameObject.SetActive(false);
                List<GameObject> sameAnimalsList = new List<GameObject>();
                sameAnimalsList.Add(animal);

                prefabNames[i] = prefabs[i].name;

                // Prefab names must be unique, since Dictionary.Add throws on a duplicate key.
                animalsPool.Add(prefabNames[i], sameAnimalsList);

                prefabsDic.Add(prefabNames[i], prefabs[i]);
            }

            hasPoolInit = true;
        }
    }

    internal void StartCreateAnimal()
    {
        canCreateAnimal = true;
    }

    private void Update()
    {
        if (canCreateAnimal && hasPoolInit)
        {
            // With no farthest animal, or once it has been destroyed, a spawn happens at once;
            // otherwise a spawn happens only while that animal lies within fogDistance ahead.
            if (!farestAnimal)
            {
                CreateOneAnimalFromPool();
            }
            else if (farestAnimal.transform.position.z - trans.position.z < SceneRunningBunny.fogDistance)
            {
                CreateOneAnimalFromPool();
            }
        }
    }

    GameObject farestAnimal;

    private void CreateOneAnimalFromPool()
    {
        // The first animal goes at z 10 plus the spacing, for example 13 at slider 1, and each
        // later one at the farthest z plus the spacing.
        float zPos = 10 + AnimalSpace;

        if (farestAnimal)
        {
            zPos = farestAnimal.transform.position.z + AnimalSpace;
        }

        GameObject newAnimal = null;

        int randIndex = Random.Range(0, prefabNames.Length);

        List<GameObject> curList = animalsPool[prefabNames[randIndex]];

        // Reuses the first inactive copy of the chosen prefab, or instantiates and pools a new one
        // when all are in use.
        for (int j = 0; j < curList.Count; j++)
        {
            GameObject animal = curList[j];

            if (!animal.gameObject.activeInHierarchy)
            {
                newAnimal = animal;
                newAnimal.gameObject.SetActive(true);
                break;
            }
        }
        if (!newAnimal)
        {
            newAnimal = Instantiate(prefabsDic[prefabNames[randIndex]]) as GameObject;
            curList.Add(newAnimal);
        }

        int i = Random.Range(0, 3);

        farestAnimal = newAnimal;

        farestAnimal.transform.position = new Vector3(SceneRunningBunny.instance.roads[i], 0, zPos);
        farestAnimal.transform.eulerAngles = new Vector3(0, 180, 0);
        farestAnimal.transform.localScale = Vector3.one * 1.5f;

        // The lane index is stored on the animal so the runner's collision check can compare
        // lanes.
        farestAnimal.GetComponent<Animal>().currRoadIndex = i;
    }
}
