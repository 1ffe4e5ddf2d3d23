/*
 * Lays out rows of cube blocks across the screen width, stretches the root's z scale with screen
 * height, and starts with a checkerboard of hidden blocks. Block size is the screen's world width
 * over totHur; each row in layers starts at the left edge, its children follow rightwards, and
 * rows step along z. Unlike a plain block-plus-gap step, the step between rows here subtracts the
 * root's y scale. Start runs fitObjectType1, which also deactivates alternating blocks.
 */
using UnityEngine;

public class Hurdle5Script : MonoBehaviour
{
    /// <summary>
    /// Divisor of the screen's world width; zero turns objWidth infinite or NaN.
    /// </summary>
    public int totHur;
    /// <summary>
    /// Rows of blocks; each needs a child 0, and children are placed left to right by index.
    /// </summary>
    public GameObject[] layers;
    // Start is called before the first frame update
    public void Start()
    {
        // Root z scale follows screen height: 1000 pixels give 1.3, 800 give 1.04. The y scale of
        // 1 is the value the row step subtracts.
        this.transform.localScale = new Vector3(1f, 1f, Screen.height * 0.0013f);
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

        // With the screen spanning -3 to 3 and totHur 3, objWidth is 2 and child 0 is centred at
        // -2.
        float objWidth = (rightWorldX - leftWorldX) / totHur;

        float flowingHeight = 0f;
        for (int i = 0; i < layers.Length; i++)
        {
            // The same point is computed on every pass, and only its x is used as the left edge.
            Vector3 layerPos = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
            Vector3 initialPos = new Vector3(layerPos.x + objWidth / 2, 0, 25 - flowingHeight);
            layers[i].transform.GetChild(0).localScale = new Vector3(objWidth, objWidth, objWidth);
            // Child 0 takes this object's world y, so rows sit at one height and differ in x and
            // z.
            layers[i].transform.GetChild(0).transform.position = new Vector3(initialPos.x, transform.position.y, initialPos.z);

            for (int j = 1; j < layers[i].transform.childCount; j++)
            {
                // Snapping onto child 0 first gives the block its row's depth, which the
                // localPosition set below keeps.
                layers[i].transform.GetChild(j).transform.position = layers[i].transform.GetChild(0).transform.position;
                layers[i].transform.GetChild(j).localScale = new Vector3(objWidth, objWidth, objWidth);
                layers[i].transform.GetChild(j).localPosition = new Vector3(layers[i].transform.GetChild(j - 1).transform.position.x + objWidth + 0.05f, layers[i].transform.GetChild(j - 1).transform.localPosition.y, layers[i].transform.GetChild(j).transform.localPosition.z);
            }
            // The row step is objWidth minus the root's y scale plus 0.05: with objWidth 3 and y
            // scale 1, rows fall at z 25, 22.95 and 20.9.
            flowingHeight = flowingHeight + layers[i].transform.GetChild(0).localScale.y +-transform.localScale.y + 0.05f;
        }
    }
    /// <summary>
    /// Same layout as fitObjectType0, then a pass that deactivates alternate blocks.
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
                // Each block is one width plus a 0.05 gap past its left neighbour's x, so children
                // must be placed in index order. objWidth 2 spaces them 2.05 apart.
                layers[i].transform.GetChild(j).localPosition = new Vector3(layers[i].transform.GetChild(j - 1).transform.position.x + objWidth + 0.05f, layers[i].transform.GetChild(j - 1).transform.localPosition.y, layers[i].transform.GetChild(j).transform.localPosition.z);
            }
            // Subtracting the root's y scale, which Start sets to 1, shrinks each layer step to
            // objWidth minus 0.95. With objWidth 2, layers sit at z 25, 23.95 and 22.9; below
            // 0.95 the step turns negative and later layers move to higher z.
            flowingHeight = flowingHeight + layers[i].transform.GetChild(0).localScale.y -transform.localScale.y + 0.05f;
            // Blocks are hidden only after all are placed, so hidden ones keep their grid slots.
            for (int j = 0; j < layers[i].transform.childCount; j++)
            {

                // Row 0 hides children 0 and 2, row 1 hides 1 and 3, and so on by matching parity.
                if (i % 2 == 0)
                {
                    if (j % 2 == 0)
                    {
                        // The block object is deactivated through its MeshRenderer, which each
                        // child must have.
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
    /// Opposite checkerboard to fitObjectType1; since nothing here reactivates blocks, running both
    /// hides them all.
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
            // The root's y scale is read at call time, so changing it after Start changes the row
            // spacing on the next call.
            flowingHeight = flowingHeight + layers[i].transform.GetChild(0).localScale.y -transform.localScale.y + 0.05f;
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
