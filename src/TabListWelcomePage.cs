/*
 * Connects the lootables and all-items tab buttons to scene loads by build index 1 and 2,
 * registering the listeners in Awake.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class TabListWelcomePage : MonoBehaviour
{
    [SerializeField]
    private Button welcomeTabButton;
    [SerializeField]
    private Button lootablesTabButton;
    [SerializeField]
    private Button allItemsTabButton;

    void Awake()
    {
        lootablesTabButton.onClick.AddListener(()=>{
            Debug.Log("lootablesTab onClick");
            SceneManager.LoadScene(1);
        });


        // Index 2 must match the build settings order and the index the lootables page uses.
        allItemsTabButton.onClick.AddListener(()=>{
            Debug.Log("allItemsTab onClick");
            SceneManager.LoadScene(2);
        });


    }
}
