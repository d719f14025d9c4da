/*
 * On Start, writes TDLanguage's entry for Key into the required sibling Text.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalvora.XlsxReader;

[RequireComponent(typeof(Text))]
public class UILanText : MonoBehaviour
{
    [SerializeField]
    protected string Key;
        
    private void Start ()
    {
        GetComponent<Text>().text = TDLanguage.GetText(Key);
    }
}
