/*
 * Makes a button behave as a toggle. Each click flips a private flag and shows or hides the linked
 * selected object, then raises OnButtonClicked so that listeners can read the new state from that
 * object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CategorySelected : MonoBehaviour
{
    [SerializeField] private Button button;
    [SerializeField] private GameObject selected;
    private bool isSelected;
    public event EventHandler OnButtonClicked;
    public GameObject Instance
    {
        get; private set;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Every category starts unselected, which matches the default of false for isSelected.
        selected.SetActive(false);
        button.onClick.AddListener(() =>
        {
            if (isSelected) 
            {
                selected.SetActive(false);
                isSelected = false;
            }
            else
            {
                selected.SetActive(true);
                isSelected = true;
            }

            OnButtonClicked?.Invoke(this, EventArgs.Empty);
        });
    }
}
