/*
 * Shows a loading screen whose progress bar advances by moving a panel's center from x = -800
 * toward 0. InitInfo shows a random tip, clears LoadRes.isLoadingComplete and starts SetLoading,
 * which re-launches itself once per frame. The bar stalls near the end until that flag is set,
 * then the screen destroys itself and frees unused assets.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Big loading.
/// </summary>
public class BigLoading : MonoBehaviour
{
    [SerializeField]
    private UILabel label;
    [SerializeField]
    private UILabel warm;
    private float cenPos;

    private Vector2 _pos = new Vector2(-800, -265);
    public void InitInfo()
    {
        set_mes();
        LoadRes.isLoadingComplete = false;
        StartCoroutine(SetLoading());
    }

    private void set_mes()
    {
        WarmmingInfo[] warmings = _System.dateBase._warmming;
        int count = warmings.Length;
        int mesId = UnityEngine.Random.Range(0, count);
        if (warm == null)
            return;
        warm.text = warmings[mesId].tex;
    }

    private IEnumerator SetLoading()
    {
        yield return new WaitForEndOfFrame();
        transform.FindChild("Panel").GetComponent<UIPanel>().SetCen(_pos);
        // Percent comes from position: -800 gives 0% and -500 gives 37.5%. Steps of 30 end at -50
        // (93.75%), where the bar polls every 0.5 s. One step of 60 then reaches 10, shown as
        // 101.25% before the object is destroyed.
        cenPos = (1 - _pos.x/-800f)*100;
        label.text = cenPos.ToString() + "%";
        if (_pos.x <= -60f)
        {
            _pos.x += 30;
            StartCoroutine(SetLoading());
        }
        else if (_pos.x > -60f && _pos.x < 0)
        {
            if (LoadRes.isLoadingComplete)
            {
                _pos.x += 60;
                StartCoroutine(SetLoading());
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(SetLoading());
            }
        }
        else if (_pos.x >= 0f)
        {
            Destroy(transform.gameObject);
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
    }
}
