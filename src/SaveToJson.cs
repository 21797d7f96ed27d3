/*
 * Logs Save when the assigned button is clicked. Nothing is written here.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveToJson : MonoBehaviour
{
    [SerializeField] private Button saveButton;

    private void Awake()
    {
        saveButton.onClick.AddListener(() =>
        {
            Debug.Log("Save");
        });
    }
}
