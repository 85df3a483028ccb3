using UnityEngine;
using UnityEngine.UI;

public class UIDigits : MonoBehaviour
{

    private Text digits;
    private string curDigits;

    // Use this for initialization
    void Start()
    {
        digits = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        curDigits = digits.text;
        curDigits = curDigits.Replace(",", string.Empty);

        // Commas are removed first so the check sees the real digit count; e.g. "12345" becomes
        // "12,345". Up to 3 digits are left unchanged, and more than 7 are left without commas.
        switch (curDigits.Length)
        {
            case 4:
                curDigits = curDigits.Insert(1, ",");//Inserts the comma into the spot between the digits
                break;
            case 5:
                curDigits = curDigits.Insert(2, ",");
                break;
            case 6:
                curDigits = curDigits.Insert(3, ",");
                break;
            case 7:
                curDigits = curDigits.Insert(4, ",");
                // The later comma is inserted first so the earlier index still points to the right
                // place: "1234567" becomes "1,234,567".
                curDigits = curDigits.Insert(1, ",");
                break;
        }

        digits.text = curDigits;
    }
}
