/*
 * Creates popups from the UI/PopUps resource as children of this object. Only the latest popup is
 * kept in pop, so DeletePop destroys just that one.
 */
using UnityEngine;

public class PopUpsManager : MonoBehaviour
{

    GameObject pop;

    public Transform InstancePopUps()
    {

        GameObject obj = Resources.Load("UI/PopUps") as GameObject;
        if (obj == null)
        {
            Debug.LogError("load InstancePopUps UI is null");
            return null;
        }


        
        

        pop = Instantiate(obj) as GameObject;
        pop.transform.parent = transform;
        pop.transform.localScale = Vector3.one;
        pop.transform.localPosition = new Vector3(0, 0, -50);



        obj = null;

        return pop.transform;

    }

    public void DeletePop()
    {
        // With no popup created, or one already destroyed, there is nothing to remove.
        if (pop == null)
            return;

        Destroy(pop);
    }
}
