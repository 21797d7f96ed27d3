/*
 * Logs Load when the assigned button is clicked. No data is read here.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadFromJson : MonoBehaviour
{
    [SerializeField] private Button loadButton;
    private void Awake()
    {
        loadButton.onClick.AddListener(() =>
        {
            Debug.Log("Load");
        });
    }
}
