/*
 * Spawns balloons on the generator's own rect for generationTime seconds, then waits
 * disablePanelTime, fires onFinishBalloons and disables itself. Enabling the object sets generate,
 * and the next Update calls GenerateBalloons, which plays a sound and starts the spawning
 * coroutine. StopBalloons ends the loop early through a shared flag. Disabling calls
 * MyUtils.DestroyAllChilds on the transform, where the balloons are parented.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class BalloonGenerator : MonoBehaviour {
    public AudioClip sound;
    public Balloon balloonPrefab;
    public float soundVolume = 0.7f;
    /// <summary>
    /// Время генерации в секундах
    /// </summary>
    [Tooltip("Время генерации в секундах")]
    public float generationTime = 20;
    /// <summary>
    /// Время после генерации до Disable в секундах
    /// </summary>
    [Tooltip("Время после генерации до Disable в секундах")]
    public float disablePanelTime = 2;
    /// <summary>
    /// Шаров в секунду на 1000 пикселов ширины
    /// </summary>
    [Tooltip("Шаров в секунду на 1000 пикселов ширины")]
    public float generationSpeed = 4;

    /// <summary>
    /// Пикселов в секунду
    /// </summary>
    [Tooltip("Пикселов в секунду")]
    public Vector2 balloonSpeed = new Vector2(50, 100);

    /// <summary>
    /// Загружаются автоматически из ресурсов
    /// </summary>
    [Tooltip("Загружаются автоматически из ресурсов")]
    public Sprite[] sprites;
    public UnityEvent onFinishBalloons;
    public bool generate;


    private RectTransform rt;
    private bool _stopBalloons;

    void Start() {
        rt = GetComponent<RectTransform>();
        // Sprites from the "Balloons/" Resources folder replace any set in the Inspector. An empty
        // result is only logged, and GenerateBalloon needs at least one sprite.
        sprites = Resources.LoadAll<Sprite>("Balloons/");
        if (sprites.Length == 0) {
            Debug.Log("* Error: BalloonGenerator sprites not found");
        }
    }

    void Update() {
        if (generate) {
            // Clearing the flag first makes each setting of generate start exactly one run.
            generate = false;
            GenerateBalloons();
        }
    }


    public void GenerateBalloons() {
        MyUtils.PlayClip(sound, soundVolume, 1f, false);
        StartCoroutine(doGenerateBalloons());
    }

    IEnumerator doGenerateBalloons() {
        _stopBalloons = false;

        float time = 0;
        while (time < generationTime && !_stopBalloons) {
            GenerateBalloon();
            // The interval shrinks as the rect widens. With generationSpeed 4 and width 500 the
            // rate is 2 balloons per second, so waitTime is 0.5 s. A zero width gives an infinite
            // wait.
            float waitTime = 1f / (generationSpeed * rt.rect.width / 1000);
            yield return new WaitForSeconds(waitTime);
            // time adds up the scheduled waits, not the real elapsed time. The loop therefore
            // makes about generationTime times rate balloons.
            time += waitTime;
        }

        yield return new WaitForSeconds(disablePanelTime);

        onFinishBalloons.Invoke();
        gameObject.SetActive(false);
    }

    Balloon GenerateBalloon() {
        Balloon balloon = Instantiate<Balloon>(balloonPrefab);
        balloon.transform.SetParent(transform, false);

        Vector2 pos = new Vector2(
            UnityEngine.Random.Range(-rt.rect.width / 2, rt.rect.width / 2),
            -rt.rect.height / 2
            );

        balloon.GetComponent<RectTransform>().anchoredPosition = pos;
        balloon.GetComponent<UnityEngine.UI.Image>().sprite = sprites[UnityEngine.Random.Range(0, sprites.Length)];

        // The speed is uniform between balloonSpeed.x and balloonSpeed.y. With 50 and 100, a t of
        // 0.5 gives 75.
        balloon.speed = Mathf.Lerp(balloonSpeed.x, balloonSpeed.y, UnityEngine.Random.Range(0f, 1f));
        // Half the generator's height is the top edge measured from its center. This mirrors the
        // start height.
        balloon.destroyY = rt.rect.height / 2;

        return balloon;
    }

    public void StopBalloons() {
        _stopBalloons = true;
    }

    void OnEnable() {
        generate = true;
    }

    void OnDisable() {
        MyUtils.DestroyAllChilds(transform);
    }
}
