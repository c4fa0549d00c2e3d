/*
 * Button handlers for the main menu. They swap between the menu and level-select panels, toggle a
 * panel, quit, and load scenes by build index, where index 0 is the main menu. nextlevel also
 * records progress in the PlayerPrefs key "level".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class anaMenuScript : MonoBehaviour
{
    public GameObject panel;
    [SerializeField]
    private GameObject level,anaMen;
    // Start is called before the first frame update
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void leveldenGeri() {
        anaMen.SetActive(true);
        level.SetActive(false);
    }
    public void levelYukle() {
        anaMen.SetActive(false);
                level.SetActive(true);
    }
    public void quit()
    {

       Application.Quit();

    }

    public void panelAc() {
        if (panel.active == false)
        {
            panel.SetActive(true);
        }
        else{
            panel.SetActive(false);
        }
    }

    public void levelac(int levelAdi) {

        SceneManager.LoadScene(levelAdi);
    }

    public void anaMenuYukle(){
        SceneManager.LoadScene(0);
    }
    public void nextlevel(){

        // Restores normal time, because the end panel leaves timeScale at 0.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
        // LoadScene finishes on the next frame, so GetActiveScene still returns the level being
        // left. "level" is raised only if that index is higher: finishing index 3 with 2 stored
        // saves 3.
        if( PlayerPrefs.GetInt("level")< SceneManager.GetActiveScene().buildIndex){
            PlayerPrefs.SetInt("level",SceneManager.GetActiveScene().buildIndex);
        }
    }






}
