/*
 * Sizes and places rows of cube blocks across the screen width, keeping every block visible at
 * start. The screen's world width divided by totHur gives the block size; each row in layers
 * begins half a block in from the left edge, its children follow to the right, and each row steps
 * further down in z. Start runs fitObjectType0, the plain layout; fitObjectType1 and
 * fitObjectType2 add a checkerboard of deactivated blocks on top of it.
 */
using UnityEngine;

public class Hurdle4Script : MonoBehaviour
{
    /// <summary>
    /// Divisor of the screen's world width; a value of zero leaves objWidth infinite or NaN instead
    /// of throwing.
    /// </summary>
    public int totHur;
    /// <summary>
    /// Rows of blocks, each needing a child 0; children are laid out left to right by index.
    /// </summary>
    public GameObject[] layers;
    // Start is called before the first frame update
    public void Start()
    {
        // Restores unit scale on the root, then lays out the rows with every block left active.
        this.transform.localScale = new Vector3(1f, 1f, 1.0f);
        fitObjectType0();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void fitObjectType0()
    {
        float leftWorldX = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        float rightWorldX = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;

        // With the screen edges at -6 and 6 and totHur 6, objWidth is 2 and the first block's
        // centre is at -5.
        float objWidth = (rightWorldX - leftWorldX) / totHur;

        float flowingHeight = 0f;
        for (int i = 0; i < layers.Length; i++)
        {
            // Only the x of this point is read, and it is the same for every row.
            Vector3 layerPos = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
            // Layers descend in z from 25 by block height plus 0.05. An objWidth of 2 yields 25,
            // 22.95 and 20.9.
            Vector3 initialPos = new Vector3(layerPos.x + objWidth / 2, 0, 25 - flowingHeight);
            layers[i].transform.GetChild(0).localScale = new Vector3(objWidth, objWidth, objWidth);
            // Rows share this object's world y and are separated only along z.
            layers[i].transform.GetChild(0).transform.position = new Vector3(initialPos.x, transform.position.y, initialPos.z);

            for (int j = 1; j < layers[i].transform.childCount; j++)
            {
                // Placing the block on child 0 first fixes its depth, which the localPosition line
                // keeps from the block's own z.
                layers[i].transform.GetChild(j).transform.position = layers[i].transform.GetChild(0).transform.position;
                layers[i].transform.GetChild(j).localScale = new Vector3(objWidth, objWidth, objWidth);
                // Each block is one width plus a 0.05 gap past its left neighbour's x, so the loop
                // must run in ascending order. At objWidth 2, blocks are 2.05 apart.
                layers[i].transform.GetChild(j).localPosition = new Vector3(layers[i].transform.GetChild(j - 1).transform.position.x + objWidth + 0.05f, layers[i].transform.GetChild(j - 1).transform.localPosition.y, layers[i].transform.GetChild(j).transform.localPosition.z);
            }
            // Child 0's scale was just set to objWidth, so the row step is objWidth plus 0.05
            // regardless of the block's earlier scale.
            flowingHeight = flowingHeight + layers[i].transform.GetChild(0).localScale.y + 0.05f;
        }
    }
    /// <summary>
    /// Layout as in fitObjectType0, followed by deactivating alternate blocks so adjacent rows are
    /// offset by one.
    /// </summary>
    public void fitObjectType1()
    {
        float leftWorldX = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        float rightWorldX = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;

        float objWidth = (rightWorldX - leftWorldX) / totHur;

        float flowingHeight = 0f;
        for (int i = 0; i < layers.Length; i++)
        {
            Vector3 layerPos = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
            Vector3 initialPos = new Vector3(layerPos.x + objWidth / 2, 0, 25 - flowingHeight);
            layers[i].transform.GetChild(0).localScale = new Vector3(objWidth, objWidth, objWidth);
            layers[i].transform.GetChild(0).transform.position = new Vector3(initialPos.x, transform.position.y, initialPos.z);

            for (int j = 1; j < layers[i].transform.childCount; j++)
            {
                layers[i].transform.GetChild(j).transform.position = layers[i].transform.GetChild(0).transform.position;
                layers[i].transform.GetChild(j).localScale = new Vector3(objWidth, objWidth, objWidth);
                layers[i].transform.GetChild(j).localPosition = new Vector3(layers[i].transform.GetChild(j - 1).transform.position.x + objWidth + 0.05f, layers[i].transform.GetChild(j - 1).transform.localPosition.y, layers[i].transform.GetChild(j).transform.localPosition.z);
            }
            flowingHeight = flowingHeight + layers[i].transform.GetChild(0).localScale.y + 0.05f;
            // Placement finishes before any block is hidden, so hidden blocks still keep their
            // slots in the grid.
            for (int j = 0; j < layers[i].transform.childCount; j++)
            {

                // Even rows drop even-indexed blocks, and odd rows drop odd-indexed ones; row 0
                // keeps 1 and 3, row 1 keeps 0, 2 and 4.
                if (i % 2 == 0)
                {
                    if (j % 2 == 0)
                    {
                        // Each child must have a MeshRenderer, as the block object is deactivated
                        // through it.
                        layers[i].transform.GetChild(j).transform.GetComponent<MeshRenderer>().gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (j % 2 == 1)
                    {
                        layers[i].transform.GetChild(j).transform.GetComponent<MeshRenderer>().gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Inverse pattern to fitObjectType1. No method here reactivates blocks, so running it after
    /// fitObjectType0 leaves the same hidden blocks, but running both checkerboards leaves all
    /// blocks hidden.
    /// </summary>
    public void fitObjectType2()
    {
        float leftWorldX = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        float rightWorldX = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;

        float objWidth = (rightWorldX - leftWorldX) / totHur;

        float flowingHeight = 0f;
        for (int i = 0; i < layers.Length; i++)
        {
            Vector3 layerPos = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
            Vector3 initialPos = new Vector3(layerPos.x + objWidth / 2, 0, 25 - flowingHeight);
            layers[i].transform.GetChild(0).localScale = new Vector3(objWidth, objWidth, objWidth);
            layers[i].transform.GetChild(0).transform.position = new Vector3(initialPos.x, transform.position.y, initialPos.z);

            for (int j = 1; j < layers[i].transform.childCount; j++)
            {
                layers[i].transform.GetChild(j).transform.position = layers[i].transform.GetChild(0).transform.position;
                layers[i].transform.GetChild(j).localScale = new Vector3(objWidth, objWidth, objWidth);
                layers[i].transform.GetChild(j).localPosition = new Vector3(layers[i].transform.GetChild(j - 1).transform.position.x + objWidth + 0.05f, layers[i].transform.GetChild(j - 1).transform.localPosition.y, layers[i].transform.GetChild(j).transform.localPosition.z);
            }
            flowingHeight = flowingHeight + layers[i].transform.GetChild(0).localScale.y + 0.05f;
            for (int j = 0; j < layers[i].transform.childCount; j++)
            {

                if (i % 2 == 0)
                {
                    if (j % 2 == 1)
                    {
                        layers[i].transform.GetChild(j).transform.GetComponent<MeshRenderer>().gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (j % 2 == 0)
                    {
                        layers[i].transform.GetChild(j).transform.GetComponent<MeshRenderer>().gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
