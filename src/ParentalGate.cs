/*
 * Builds a random code of distinct digits, shows it as localized number words, and checks what the
 * user enters on digit buttons against it. Start sizes the digits array from digitCount, fills it
 * and writes out the names. Each OnDigitEntered call appends to the entered text. When its length
 * reaches the code length, Success or Error is scheduled half a second later. Success closes the
 * MyPopup on this object and sends ParentalGateAccept upward from messageReceiver. Error clears
 * the input and plays the particle and sound feedback.
 */
using UnityEngine;
using UnityEngine.UI;

// Родительские ворота
// предлагает ввести для прохода не-детям последовательность цифр
// последовательность цифр повторяется на экране текстом

public class ParentalGate : MonoBehaviour {

	/// <summary>
	/// Must be at most 10, since every digit in the code is distinct.
	/// </summary>
	[Tooltip("определяет количество вводимых пользователем цифр (размер кода)")]
	public int digitCount = 2;

	[Tooltip("Эти цифры отображаем текстом")]
	public Text digitsToEnter;
	[Tooltip("Сюда выводим цифрами введенный результат")]
	public Text digitsEntered;

	public AudioClip errorSound;
	public ParticleSystem particleSystem;

	[Tooltip("Посылаем сюда сообщения: ParentalGateAccept")]
	public GameObject messageReceiver;

	protected string[] digits;

	void Start () {
		digits = new string[digitCount];
		digitsEntered.text = string.Empty;
		GenerateRandomDigits();
		digitsToEnter.text = GetDigitsNames();
    }

    void ClearDigits()
    {
        for (int i = 0; i < digits.Length; i++)  {
            // The placeholder "*" never equals a digit, so digits from a previous code don't block
            // new ones in the uniqueness check.
            digits[i] = "*";
        }
    }

    bool isUniqueDigit(int d) {
        bool isUnique = true;
        foreach (var sDig in digits)
        {
            // Compared as strings because the array stores digits as text.
            isUnique = d.ToString() != sDig;
            if (!isUnique)
                break;
        }
        return isUnique;
    }

    int GetUniqueRandomInt() {
        int d;
        do 
        {
            // The integer overload of Random.Range excludes the upper bound, giving 0 to 9.
            d = Random.Range(0, 10);
        } while (!isUniqueDigit(d));
        
        return d;
    }

    void GenerateRandomDigits() {
		ClearDigits();
		for (int i = 0; i < digits.Length; i++)  {
            digits[i] = GetUniqueRandomInt().ToString();
		}
	}

    string GetDigitsString() {
        return string.Join(string.Empty, digits);
    }

    string GetDigitName(int idx) {
        string digitKey;
        // Each digit becomes a table key such as "seven", so the prompt shows the word in the
        // current language instead of a numeral.
        switch (digits[idx])  {
		case "0":
			digitKey = "zero";
			break;
        case "1":
			digitKey = "one";
			break;
        case "2":
			digitKey = "two";
			break;
        case "3":
			digitKey = "three";
			break;
        case "4":
			digitKey = "four";
			break;
        case "5":
			digitKey = "five";
			break;
        case "6":
			digitKey = "six";
			break;
        case "7":
			digitKey = "seven";
			break;
        case "8":
			digitKey = "eight";
			break;
        case "9":
			digitKey = "nine";
			break;
        default:
			digitKey = "???";
            break;
        }
		return MyLang.Get(digitKey);
	}

    string GetDigitsNames() {
        string text = GetDigitName(0);
        // Example: code "38" gives the translated names of three and eight joined by ", ".
        for (int i = 1; i < digits.Length; i++) {
            text += (", " + GetDigitName(i));
        }
        return text;
    }

	void Update () {
	}

	public void OnDigitEntered(string digit) {
        digitsEntered.text += digit;
		// Example: with code "38", entering 3 and then 8 reaches length 2 and matches. After a
		// wrong entry, input typed during the half-second wait appends without another check until
		// Error clears it.
		if (digitsEntered.text.Length == digits.Length) {
            if (digitsEntered.text == GetDigitsString()) {
                // The full entry stays on screen for half a second before the popup closes or the
                // input is cleared.
                Invoke("Success", 0.5f);
            } else {
                Invoke("Error", 0.5f);
            }
		}
	}

	void Error() {
        digitsEntered.text = string.Empty;
        if (particleSystem) {
            particleSystem.Play();
        }
        MyUtils.PlayClip(errorSound);
	}

	void Success() {
        GetComponent<MyPopup>().Close();
        if (messageReceiver)
		    messageReceiver.SendMessageUpwards("ParentalGateAccept");
    }

    public void Cancel() {
        if (messageReceiver)
            messageReceiver.SendMessageUpwards("ParentalGateCancel");
    }
}
