/*
 * Fits rows of cube blocks to the visible screen width and starts with a checkerboard of hidden
 * blocks. Block size is the screen's world width divided by totHur; each row in layers is placed
 * at the left edge, its children laid out rightwards, and successive rows step back in z. The
 * three fitObjectType methods share that layout, and the last two also switch off alternating
 * blocks, fitObjectType1 being the one Start calls.
 */
using UnityEngine;

public class Hurdle3Script : MonoBehaviour
{
    /// <summary>
    /// Number of block widths that fill the screen; it must be non-zero, or objWidth becomes
    /// infinite or NaN.
    /// </summary>
    public int totHur;
    /// <summary>
    /// Rows of blocks; the order of a row's children sets their left-to-right order, and each row
    /// must have at least one child.
    /// </summary>
    public GameObject[] layers;
    // Start is called before the first frame update
    public void Start()
    {
        // Unit scale is set on the root before fitObjectType1 positions and hides the blocks.
        this.transform.localScale = new Vector3(1f, 1f, 1.0f);
        fitObjectType1();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void fitObjectType0()
    {
        float leftWorldX = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        float rightWorldX = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;

        // Width per block from the screen's world span. A span from -4 to 4 with totHur 4 gives 2,
        // so the first block is centred at -3.
        float objWidth = (rightWorldX - leftWorldX) / totHur;

        float flowingHeight = 0f;
        for (int i = 0; i < layers.Length; i++)
        {
            // The same left-edge point is computed on every pass, and only its x is read.
            Vector3 layerPos = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
            // Layers step down in z from 25 by block height plus 0.05. An objWidth of 2 puts them
            // at 25, 22.95 and 20.9.
            Vector3 initialPos = new Vector3(layerPos.x + objWidth / 2, 0, 25 - flowingHeight);
            layers[i].transform.GetChild(0).localScale = new Vector3(objWidth, objWidth, objWidth);
            // All rows take this object's world y; rows are told apart by the z offset only.
            layers[i].transform.GetChild(0).transform.position = new Vector3(initialPos.x, transform.position.y, initialPos.z);

            for (int j = 1; j < layers[i].transform.childCount; j++)
            {
                // Moving the block onto child 0 first sets its depth, which the localPosition
                // assignment below keeps through its own z.
                layers[i].transform.GetChild(j).transform.position = layers[i].transform.GetChild(0).transform.position;
                layers[i].transform.GetChild(j).localScale = new Vector3(objWidth, objWidth, objWidth);
                // Each block goes one width plus a 0.05 gap beyond the previous block's x, so
                // blocks depend on their left neighbour and must be placed in index order. An
                // objWidth of 2 spaces them 2.05 apart.
                layers[i].transform.GetChild(j).localPosition = new Vector3(layers[i].transform.GetChild(j - 1).transform.position.x + objWidth + 0.05f, layers[i].transform.GetChild(j - 1).transform.localPosition.y, layers[i].transform.GetChild(j).transform.localPosition.z);
            }
            // The step uses child 0's fresh scale, so rows spread by objWidth plus 0.05 whatever
            // scale the block had before.
            flowingHeight = flowingHeight + layers[i].transform.GetChild(0).localScale.y + 0.05f;
        }
    }
    /// <summary>
    /// Same placement as fitObjectType0, then a second loop deactivates half the blocks.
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
            // Hiding waits until placement is done, so hidden blocks keep their positions and the
            // pattern stays aligned.
            for (int j = 0; j < layers[i].transform.childCount; j++)
            {

                // Row parity picks which block parity is hidden: in row 2, children 0, 2 and 4 go;
                // in row 3, children 1 and 3 go.
                if (i % 2 == 0)
                {
                    if (j % 2 == 0)
                    {
                        // Deactivates the whole block through its MeshRenderer component; a child
                        // without one makes this lookup fail.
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
    /// Opposite checkerboard to fitObjectType1: even rows lose odd-indexed blocks and odd rows lose
    /// even-indexed ones. Blocks are only ever deactivated here, so running both patterns hides
    /// every block.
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
