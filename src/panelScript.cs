/*
 * Shows the start, death and finish panels and pauses play through Time.timeScale. The scene opens
 * frozen until basla is called. Update ends play when any enemy sets fowScript.gorme or the
 * character's hazineAlindi becomes true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class panelScript : MonoBehaviour
{
    // Start is called before the first frame update
    [SerializeField]
    private GameObject baslangicPanel,olumPanel,bitisPanel;
    private bool olmeCalisti;
    karakterKontrolScript karakter;
    void Start()
    {
        karakter=GameObject.Find("Karakter").GetComponent<karakterKontrolScript>();
    baslangicPanel.SetActive(true);
     olumPanel.SetActive(false);
     bitisPanel.SetActive(false);
     Time.timeScale =0;
    }

    // Update is called once per frame
    void Update()
    {
        
        // olmeCalisti keeps olme from running again every frame after death.
        if(fowScript.gorme && !olmeCalisti)
        {
            olme();

        }
        if(karakter.hazineAlindi)
        {
            bitti();
            
        }
    }

    public void oldun()
    {
        olumPanel.SetActive(false);
        aktifBolum();
    }
    public void aktifBolum()
    {
         // Reloading the same build index restarts the level; Start then freezes time and shows
         // the start panel again.
         SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void basla()
    {
        baslangicPanel.SetActive(false);
         Time.timeScale = 1;
    }
    public void olme(){
        olmeCalisti=true;
       Time.timeScale = 0;
       olumPanel.SetActive(true);
    }
    void bitti()
    {
         Time.timeScale = 0;
        bitisPanel.SetActive(true);
    }


}
