using UnityEngine;

/// <summary>
/// Has no behaviour yet; both lifecycle methods are empty.
/// </summary>
public class EnemyAI : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
