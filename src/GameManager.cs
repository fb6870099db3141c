/*
 * Runs the tasting game and is reached by other components through Instance. Awake collects the
 * Drink components under DrinksContainer and shuffles them, StartRound deals the next drink, and
 * TryDrink shows hints and a sprite whose clarity depends on vision strength. Each tasting lowers
 * vision, smell and taste by one, floored at zero, and relabels the action buttons from the new
 * values; the Refresh methods restore single senses to their maxima. The first tasting starts the
 * countdown, and a tasting with a score above 15 stops it and shows the restart button.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    bool firstTime = true; 
    bool firstRound = true;
    bool firstDrunkState = true;
    public Image DrinkImage;
    public Animator DrinkAnimator;
    Drink[] Drinks;
    public Transform DrinksContainer;
    [HideInInspector]
    public Drink currentDrink;
    [HideInInspector]
    public UIManager uiManager;
    CountdownTimer countdownTimer;
    /// <summary>
    /// Assigned in Awake, so other components must not read it before this object wakes.
    /// </summary>
    public static GameManager Instance;
    [HideInInspector]
    public int VisionStrength;
    [HideInInspector]
    public int SmellStrength;
    [HideInInspector]
    public int TasteStrength;
    /// <summary>
    /// Strength ceilings; SetActionsText expects values from zero up to these and throws on
    /// negatives, which the clamps in DecreaseSensors prevent.
    /// </summary>
    const int maxEyeSensorStrength = 10;
    const int maxTasteSensorStrength = 2;
    const int maxSmellSensorStrength = 6;
    private int score;
    public Text ScoreDigits;
    public Text TryDrinkText;
    public Text RefreshEyeText;
    public Text RefreshTasteText;
    public Text RefreshSmellText;
    public GameObject DoYouRespectMe;
    bool isDrinkAlreadyTried;
    int tryCounter;
    [Header("DrinksSprites")]
    public Sprite BeerZero;
    public Sprite RevealedDark;
    public Sprite RevealedLight;
    public Sprite MidDrunkDark;
    public Sprite MidDrunkLight;
    public Sprite DrunkSprite;
    bool isTotallyDrunk;

    private void Awake()
    {
        RefreshSensors();
        Instance = this;
        countdownTimer = GetComponent<CountdownTimer>();
        uiManager = FindObjectOfType<UIManager>();
        // Only direct children are scanned; a child without a Drink component leaves a null entry.
        Drinks = new Drink[DrinksContainer.childCount];
        for (int i = 0; i < DrinksContainer.childCount; i++)
        {
            Drinks[i] = DrinksContainer.GetChild(i).GetComponent<Drink>();
        }
        ScoreDigits.text = score.ToString();
        ShuffleDrinks();
    }

    void ShuffleDrinks()
    {
        for (int i = 0; i < Drinks.Length; i++)
        {
            // Fisher–Yates shuffle: slot i swaps with a random slot from i to the end, since
            // integer Random.Range excludes its upper bound.
            var rand = Random.Range(i, Drinks.Length);
            (Drinks[rand], Drinks[i]) = (Drinks[i], Drinks[rand]);
        }
    }

    void SetActionsText(int visionStrength, int smellStrength, int tasteStrength)
    {
        // Vision above the maximum still gets the first label; any other value outside 0 to 10
        // throws.
        string actionVisionText = visionStrength switch
        {
            10 => "ПРОДЕГУСТИРОВАТЬ",
            9 => "ПОПРОБОВАТЬ",
            8 => "ПОПРОБОВАТЬ ЕЩЁ",
            7 => "ХРЯПНУТЬ",
            6 => "ПРИНЯТЬ НА ГРУДЬ",
            5 => "ДОЛБАНУТЬ ПИНТУ",
            4 => "СРОЧНО! ПИВА!",
            3 => "ПОШЛО-ПОЕХАЛО",
            2 => "БУЛЬКНИ В МЕНЯ",
            1 => "ГХРРРБЛ ПИВА!!",
            0 => ":?*;;(();%%",
            _ when visionStrength > maxEyeSensorStrength => "ПРОДЕГУСТИРОВАТЬ",
            _ => throw new System.Exception()
        };
        string refreshVisionText = visionStrength switch
        {
            >= 10 => "ОСВЕЖИТЬ ВЗГЛЯД",
            >= 9 and < 10 => "ПОМИГАТЬ",
            >= 7 and < 9 => "ПРИЩУРИТЬСЯ",
            >= 4 and < 7 => "ТЕМНЫЙ ВЗОР",
            >= 1 and < 4 => "ЗАКАТ ГЛАЗ",
            0 => "(0_0)??",
            _ => throw new System.Exception()
        };
        string refreshSmellText = smellStrength switch
        {
            >= 6 => "ПОНЮХАТЬ КОФЕ",
            >= 5 and < 6 => "ВЗБОДРИТЬ НОС",
            >= 3 and < 5 => "ФЫРКНУТЬ",
            >= 1 and < 3 => "КУДА АРОМАТ?",
            0 => "ХНФФ?..БЫЛ КОФЕ?",
            _ => throw new System.Exception()
        };
        string refreshTasteText = tasteStrength switch
        {
            >= 2 => "ПОПИТЬ ВОДЫ",
            >= 1 and < 2 => "ПРОПОЛОСКАТЬ",
            0 => "БРРР ЖИЖА!!",
            _ => throw new System.Exception()
        };
        // Counts as fully drunk only when all three senses are zero; firstDrunkState is never set
        // back to true here, so DoYouRespectMe is shown at most once.
        isTotallyDrunk = visionStrength == 0 && smellStrength == 0 && tasteStrength == 0;
        TryDrinkText.text = actionVisionText;
        RefreshEyeText.text = refreshVisionText;
        RefreshTasteText.text = refreshTasteText;
        RefreshSmellText.text = refreshSmellText;
        if (isTotallyDrunk && firstDrunkState)
        {
            DoYouRespectMe.SetActive(true);
            firstDrunkState = false;
        }
    }

    public void DecreaseSensors()
    {
        VisionStrength--;
        SmellStrength--;
        TasteStrength--;
        if (VisionStrength < 0) VisionStrength = 0;
        if (SmellStrength < 0) SmellStrength = 0;
        if (TasteStrength < 0) TasteStrength = 0;
    }

    public void RefreshSensors()
    {
        VisionStrength = maxEyeSensorStrength;
        SmellStrength = maxSmellSensorStrength;
        TasteStrength = maxTasteSensorStrength;
    }

    public void RefreshEye()
    {
        VisionStrength = maxEyeSensorStrength;
    }

    public void RefreshSmell()
    {
        SmellStrength = maxSmellSensorStrength;
    }

    public void RefreshTaste()
    {
        TasteStrength = maxTasteSensorStrength;
    }

    public void StartRound()
    {
        if (firstRound)
        {
            DrinkAnimator.Play("SlideLeftToCenter");
            firstRound = false;
        }
        else
        {
            DrinkAnimator.Play("Remove");
            isDrinkAlreadyTried = false;
        }
        // tryCounter counts drinks dealt, and each multiple of Drinks.Length reshuffles so every
        // drink is dealt once per pass. Example: with 4 drinks, deals 0 to 3 use one order and
        // deal 4 reshuffles and takes index 0.
        if (tryCounter % Drinks.Length == 0) ShuffleDrinks();
        currentDrink = Drinks[tryCounter++ % Drinks.Length];
    }

    /// <summary>
    /// Before tasting the drink shows BeerZero; after it, vision above 5 reveals the color's
    /// sprite, 1 to 5 a hazier one, and 0 gives DrunkSprite whatever the color. A color other than
    /// Light or Dark with vision above 0 keeps the earlier sprite.
    /// </summary>
    public Sprite SetDrinkSprite()
    {
        if (!isDrinkAlreadyTried) currentDrink.SetSprite(BeerZero);
        else
        {
            if (currentDrink.drinkColor == DrinkColor.Light)
            {
                if (VisionStrength > 5) currentDrink.SetSprite(RevealedLight);
                else if (VisionStrength > 0) currentDrink.SetSprite(MidDrunkLight);
            }
            else if (currentDrink.drinkColor == DrinkColor.Dark)
            {
                if (VisionStrength > 5) currentDrink.SetSprite(RevealedDark);
                else if (VisionStrength > 0) currentDrink.SetSprite(MidDrunkDark);
            }
            if (VisionStrength == 0) currentDrink.SetSprite(DrunkSprite);
        }
        return currentDrink.Sprite;
    }

    public void TryDrink()
    {
        if (firstTime)
        {
            countdownTimer.StartTimer();
            firstTime = false;
        }
        isDrinkAlreadyTried = true;
        if (score > 15)
        {
            countdownTimer.StopTimer();
            uiManager.ShowHints(false, true);
            uiManager.ShowRestartButton();
        }
        else
        {
            uiManager.SetHintText(currentDrink.drinkColor, currentDrink.drinkTaste, currentDrink.drinkSmell);
            uiManager.ShowHints(false, false);
        } 
        // The sprite uses the strengths from before this tasting and the labels those after it, so
        // a first taste at vision 10 reveals the drink and then shows the vision-9 labels.
        DrinkImage.sprite = SetDrinkSprite();
        DecreaseSensors();
        SetActionsText(VisionStrength, SmellStrength, TasteStrength);
    }

    public void AddScore()
    {
        score++;
        ScoreDigits.text = score.ToString();
    }
}
