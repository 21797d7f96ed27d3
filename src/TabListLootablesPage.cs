/*
 * Hooks the welcome and all-items tab buttons in Awake so they load build-index scenes 0 and 2.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TabListLootablesPage : MonoBehaviour
{
    [SerializeField]
    private Button welcomeTabButton;
    [SerializeField]
    private Button lootablesTabButton;
    [SerializeField]
    private Button allItemsTabButton;

    void Awake()
    {

        // Awake runs once per component instance, and each scene load creates a new instance, so
        // this logs once per visit.
        Debug.Log("Lootables page");
        welcomeTabButton.onClick.AddListener(()=>{ 
            Debug.Log("WelcomeTab onClick");
            SceneManager.LoadScene(0);
        });
        allItemsTabButton.onClick.AddListener(()=>{
            Debug.Log("allItemsTab onClick");
            SceneManager.LoadScene(2);
        });
        

    }
}
