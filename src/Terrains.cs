/*
 * Leapfrogs two terrain tiles 50 units long. When the camera passes the far end of the current
 * tile, that tile jumps 100 units forward, ahead of the other, and the roles swap. If terrain1
 * starts at z 0, it moves to z 100 once the camera passes z 50.
 */
using UnityEngine;

public class Terrains : MonoBehaviour
{
    internal static Terrains instance;
    public Transform terrain1, terrain2;

    private Transform _camera;

    private Transform currTerrain;

    private int terrainLeng = 50;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        _camera = Camera.main.transform;

        terrain2.position = new Vector3(0, 0, terrainLeng);

        currTerrain = terrain1;
    }

    private void Update()
    {
        if (_camera.position.z > currTerrain.position.z + terrainLeng)
        {
            currTerrain.position += new Vector3(0, 0, terrainLeng * 2);
            if (currTerrain == terrain1)
            {
                currTerrain = terrain2;
            }
            else
            {
                currTerrain = terrain1;
            }
        }
    }
}
