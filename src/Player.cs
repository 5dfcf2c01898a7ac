/*
 * Spawns four copies of the player prefab at pos[0] to pos[3] as children named "0" to "3".
 */
using UnityEngine;

public class Player : MonoBehaviour {
    public GameObject player;
    public Vector3[] pos = new Vector3[4];
    void Awake()
    {
        for (int i = 0; i < 4; i++)
        {
            GameObject play = Instantiate(player, pos[i],Quaternion.identity) as GameObject;
            play.transform.parent = transform;
            play.name = i.ToString();
        }
    }
}
