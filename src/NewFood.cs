/*
 * Shows or hides this object by switching its active state on request.
 */
using UnityEngine;

public class NewFood : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    public void Show(bool visible)
    {
        gameObject.SetActive(visible);
    }
}
