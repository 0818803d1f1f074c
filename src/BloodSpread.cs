/*
 * Places a blood decal on the terrain and lets it slowly grow and turn opaque.
 */
using UnityEngine;

public class BloodSpread : MonoBehaviour
{
    private float myTimer;
    private Renderer myRenderer;
    // Use this for initialization
    void Start()
    {
        myRenderer = GetComponent<Renderer>();
        // Needs Terrain.activeTerrain; y is replaced by the terrain height at the decal's x and z.
        transform.position = new Vector3(transform.position.x, Terrain.activeTerrain.SampleHeight(transform.position), transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        myTimer += Time.deltaTime;
        // The threshold is a new integer from 3 to 6 each frame, so fading can start after 3 s and
        // is certain after 6 s; once under way, alpha rises 0.5 per frame, going from 0 to 1 in
        // two frames.
        if (myTimer > Random.Range(3, 7))
        {
            if (myRenderer.material.color.a < 1)
            {
                myRenderer.material.color += new Color(0, 0, 0, 0.5f);
            }
        }
        //Increase The Scale :
        if (gameObject.transform.localScale.x < 0.3f)
        {
            // Grows 0.01 units per second on every axis until x reaches 0.3.
            transform.localScale += new Vector3(0.01f * Time.deltaTime, 0.01f * Time.deltaTime, 0.01f * Time.deltaTime);
        }
    }
}
