/*
 * Makes the welcome and lootables tab buttons switch scenes by build index, 0 and 1, with
 * listeners added in Awake.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TabListAllItemsPage : MonoBehaviour
{
    [SerializeField]
    private Button welcomeTabButton;
    [SerializeField]
    private Button lootablesTabButton;
    [SerializeField]
    private Button allItemsTabButton;

    void Awake()
    {
        welcomeTabButton.onClick.AddListener(()=>{ 
            Debug.Log("WelcomeTab onClick");
            // Loading by index replaces the current scene, since single mode is the default.
            SceneManager.LoadScene(0);
        });

        lootablesTabButton.onClick.AddListener(()=>{
            Debug.Log("lootablesTab onClick");
            SceneManager.LoadScene(1);
        });
    }
}
