using UnityEngine;

public class TestController : MonoBehaviour
{

	// Use this for initialization
	void Awake ()
    {
		
	}
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Debug key: each press of A creates another quest menu instance and never destroys the
        // earlier ones.
        if (Input.GetKeyDown(KeyCode.A))
        {
            GameObject g = GameObject.Instantiate(Resources.Load("quest_scarecrow"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            g.transform.GetComponent<Menu_base>().CoEnable(null);
        }
    }
}
