using UnityEngine;
using UnityEngine.UI;


public class levelKilit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The button's GameObject name must parse as an integer, or int.Parse throws.
        int kontrol = int.Parse(gameObject.name);
        // With level=2 saved, buttons named up to 3 stay interactable and 4 and above are
        // disabled.
        if(PlayerPrefs.GetInt("level")+1 < kontrol)
        {
            GetComponent<Button>().interactable =false;
        }
    }


}
