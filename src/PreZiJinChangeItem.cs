/*
 * Shows a money change as a label that rises 50 units at 100 per second, taking about half a
 * second, then destroys itself. A zero change is never shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PreZiJinChangeItem : MonoBehaviour
{
    public Text changeValueText;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SetChangeValue(long changeValue)
    {
        // The object is destroyed before any text is set or the coroutine starts.
        if (changeValue == 0)
        {
            Destroy(gameObject);
            return;
        }
        if (changeValue > 0)
        {
            changeValueText.text = "+" + CommonDefine.NumberToString(changeValue) + "元";
            // Gains get a "+" and green; losses turn red below.
            changeValueText.color = Color.green;
        }
        else if (changeValue < 0)
        {
            changeValueText.text = CommonDefine.NumberToString(changeValue) + "元";
            changeValueText.color = Color.red;
        }
        StartCoroutine(ShowChangeValueIe());

    }

    IEnumerator ShowChangeValueIe()
    {
        Vector3 targetPosition = transform.localPosition + new Vector3(0, 50, 0);
        float moveSpeed = 100;
        // The loop ends because MoveTowards lands exactly on the target, and only then is the
        // object destroyed.
        while (transform.localPosition != targetPosition)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPosition, moveSpeed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        Destroy(gameObject);
    }
}
