/*
 * Builds the GM button panel. Awake parses the CSV asset into an array and an id-keyed dictionary,
 * then SetList creates one button per row, setting the command text read by SuperManClick and the
 * visible description. One more button named "xingxiu" is added last, which SuperManClick handles
 * by its name.
 */
using System.Collections.Generic;
using UnityEngine;

public class SuperManManager : MonoBehaviour
{
    public TextAsset SuperManAsset;
    public SuperManInfo[] _SuperManInfo;

    [SerializeField]
    private Transform list;

    [SerializeField]
    private Transform copy;

    public Dictionary<int, SuperManInfo> SuperManInfo = new Dictionary<int, SuperManInfo>();

    private void Awake()
    {
        _SuperManInfo = CsvImporter.Parser<SuperManInfo>(SuperManAsset.bytes);
        Debug.Log(_SuperManInfo.Length);
        foreach (SuperManInfo ee in _SuperManInfo)
        {
            // On duplicate ids the first row wins in the dictionary, but the array still keeps
            // every row, so SetList makes a button for each one.
            if (SuperManInfo.ContainsKey(ee.id))
                continue;
            SuperManInfo.Add(ee.id, ee);
        }
        SetList();
    }

    private void SetList()
    {
        int len = _SuperManInfo.Length;
        Transform _copy = copy;

        for (int i = 0; i < len; i++)
        {
            // Row 0 reuses the template itself; each later row gets a clone under the same parent
            // with the same local position and scale.
            if (i != 0)
            {
                GameObject newTip = Instantiate(copy.gameObject) as GameObject;

                _copy = newTip.transform;

                _copy.parent = copy.parent;
                _copy.localPosition = copy.localPosition;
                _copy.localScale = copy.localScale;
            }

            _copy.GetComponent<SuperManClick>().world = _SuperManInfo[i].world;
            _copy.FindChild("name").GetComponent<UILabel>().text = _SuperManInfo[i].des;
        }

        // Added even when the CSV is empty. It is cloned after the template received row 0's
        // world, if there was a row.
        GameObject newTip2 = Instantiate(copy.gameObject) as GameObject;

        _copy = newTip2.transform;

        _copy.parent = copy.parent;
        _copy.localPosition = copy.localPosition;
        _copy.localScale = copy.localScale;
        _copy.FindChild("name").GetComponent<UILabel>().text = "开放星宿";
        // This name makes SuperManClick set the open flag instead of sending a command.
        _copy.name = "xingxiu";

        // Lays out every button under the list's "Panel" grid after all of them exist.
        list.FindChild("Panel").GetComponent<UIGrid>().Reposition();
    }

    private void Update()
    {
    }
}
