/*
 * Lays out blocks in rows sized to the screen width and, at start, hides alternate blocks in a
 * checkerboard. Each entry in layers is a row whose children are its blocks: child 0 sits half a
 * block width in from the left screen edge, and each later child is stepped to the right of the
 * one before it. Rows share this object's y and are spread along z. fitObjectType1 and
 * fitObjectType2 repeat fitObjectType0's layout and then deactivate opposite halves of the
 * checkerboard.
 */
using UnityEngine;

public class Hurdle2Script : MonoBehaviour
{
    /// <summary>
    /// Divides the screen's world width, so totHur blocks of objWidth span it, ignoring the 0.05
    /// gaps; zero gives an infinite or NaN width, since float division does not throw.
    /// </summary>
    public int totHur;
    /// <summary>
    /// Each entry is a row whose children are its blocks in left-to-right order; every row needs a
    /// child 0, because it is read without a check.
    /// </summary>
    public GameObject[] layers;
    // Start is called before the first frame update
    public void Start()
    {
        // Resets the root to unit scale on all axes, then builds the rows with fitObjectType1's
        // checkerboard.
        this.transform.localScale = new Vector3(1f, 1f, 1.0f);
        fitObjectType1();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void fitObjectType0()
    {
        // The world x of both screen edges is taken at depth 0, and their difference split by
        // totHur gives objWidth. With edges at -5 and 5 and totHur 5, objWidth is 2 and child 0's
        // centre lands at -4.
        float leftWorldX = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        float rightWorldX = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;

        float objWidth = (rightWorldX - leftWorldX) / totHur;

        float flowingHeight = 0f;
        for (int i = 0; i < layers.Length; i++)
        {
            Vector3 layerPos = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
            // Each layer sits at a lower z than the last, starting at 25. With objWidth 2,
            // layers land at 25, 22.95 and 20.9.
            Vector3 initialPos = new Vector3(layerPos.x + objWidth / 2, 0, 25 - flowingHeight);
            layers[i].transform.GetChild(0).localScale = new Vector3(objWidth, objWidth, objWidth);
            // Child 0 takes this object's world y, so all rows lie at one height and differ only
            // in x and z.
            layers[i].transform.GetChild(0).transform.position = new Vector3(initialPos.x, transform.position.y, initialPos.z);

            for (int j = 1; j < layers[i].transform.childCount; j++)
            {
                // Snapping to child 0 first gives the block that row's depth, so the
                // localPosition.z kept below matches child 0.
                layers[i].transform.GetChild(j).transform.position = layers[i].transform.GetChild(0).transform.position;
                layers[i].transform.GetChild(j).localScale = new Vector3(objWidth, objWidth, objWidth);
                // Steps each block one width plus a 0.05 gap past the previous block, reading that
                // block's x, so children must be placed in ascending index order. With objWidth
                // 2, x advances by 2.05 per block.
                layers[i].transform.GetChild(j).localPosition = new Vector3(layers[i].transform.GetChild(j - 1).transform.position.x + objWidth + 0.05f, layers[i].transform.GetChild(j - 1).transform.localPosition.y, layers[i].transform.GetChild(j).transform.localPosition.z);
            }
            // Reads the scale just given to child 0, so the row step follows objWidth and not the
            // block's scale in the scene.
            flowingHeight = flowingHeight + layers[i].transform.GetChild(0).localScale.y + 0.05f;
        }
    }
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
            // Runs after every child is placed, so hidden blocks still hold their slots and the
            // visible ones keep the grid spacing.
            for (int j = 0; j < layers[i].transform.childCount; j++)
            {

                // Even rows hide even-indexed blocks and odd rows hide odd ones: row 0 hides
                // children 0, 2 and 4, and row 1 hides 1 and 3.
                if (i % 2 == 0)
                {
                    if (j % 2 == 0)
                    {
                        // The whole block object is deactivated, reached through its MeshRenderer,
                        // so each child must carry one for this lookup to succeed.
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
    /// Mirror of fitObjectType1: row 0 hides children 1 and 3, and row 1 hides 0 and 2. Nothing in
    /// this class reactivates a block, so calling both methods on the same rows leaves every block
    /// hidden.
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
