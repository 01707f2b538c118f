using UnityEngine;
using UnityEngine.UI;

public class NameInput : MonoBehaviour
{
    void Start()
    {
        // Listeners are attached once, in Start.
        transform.GetComponent<InputField>().onValueChanged.AddListener(Changed_Value);
        transform.GetComponent<InputField>().onEndEdit.AddListener(End_Value);
    }
    private void OnEnable()
    {
        // Shows the stored name each time the field is enabled.
        transform.GetComponent<InputField>().text = GameSave.Instance.SaveName;
    }
    // Called when the Input field's value is changed
    public void Changed_Value(string inp)
    {
        Debug.Log("正在输入:" + inp);
    }

    // Called when the Input field's edit has ended
    public void End_Value(string inp)
    {
        // Empty input keeps the stored name and puts it back into the field.
        if (inp!=string.Empty)
        {
            GameSave.Instance.SaveName = inp;
        }
        else
        {
            inp = GameSave.Instance.SaveName;
            transform.GetComponent<InputField>().text = inp;
        }
        Debug.Log("文本内容:" + inp);
    }
}
