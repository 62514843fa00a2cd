/*
 * Sets the text of in-game labels, and the button font sizes, from a language index read from
 * PlayerPrefs when the object starts. Each string array holds one entry per language in a fixed
 * order, index 0 to 3. UpdateLanguage picks the entry at the current index for every label wired
 * in the Inspector. Those labels must be assigned before Start runs, because nothing here checks
 * them for null.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngameTranslationManager : MonoBehaviour {

    public Text[] name;
    public Text sortSeq;
    public Text sortPair;
    public Text openSeq, openPair, add, wannaQuit, yes, no, nextGame, newGame;
    public Text[] scoreTable,playAgain;

    public int language;


    /// <summary>
    /// Rows are languages and columns are player names. Only the first three columns are read.
    /// </summary>
    string[,] sname =
      {{"George","Harry","Emma",""},
       {"Ece", "Mehmet", "Arda",""},
       {"Hannah","Lukas","Sarah",""},
       {"Ahmed","Fatima","Omar",""},
    };

    [Header("Buttons text")]
    private string[] ssortSeq = { "Sort\nseq", "Seri\ndiz", "Sortierreinhenfolge", "ترتيب \nالمسلسل" };
    private string[] ssortPair = { "Sort\npair", "Çift\ndiz", "Paar\nsortieren", "نوع \nالتوأم" };
    private string[] ssopenSeq = { "Open\nSeq", "SERİ\nAÇ", "Offene\n Sequen\nzen", "تسلسل مفتوح" };
    private string[] sOpenPair = { "Open\nPair ", "ÇİFT\nAÇ", "Offene\n Paar", "تسلسل \nفتوح" };
    private string[] sAddPair = { "Add\nPair", "ÇİFT\nİŞLE", "Paar\nhinzufügen", "أضف \nالتوأم" };

    private string[] sAddSeq = { "Add\nSeq", "SERİ\nİŞLE", "Sequenz\nhinzu", "إضافة \nلمسلسل" };
    private string[] sadd = { "Add", "İşle", "hinzu-\nfügen", "إضافة" };

    private string[] swannaQuit = { "Do you really want to quit?", "Oyundan çıkmak istediğinizden emin misiniz?", "Möchtest du wirklich aufhören?", "حقيقة تريد الاستقالة" };

    private string[] syes = { "YES", "EVET", "JA", "نعم" };

    private string[] sno = { "NO", "HAYIR", "NEIN", "لا" };

    private string[] snextGame = { "Next Hand", "SIRADAKİ OYUN", "Nächste Hand", "اليد القادمة" };

    private string[] sNewGame = { "NEW GAME", "YENİ OYUN", "NEUES SPIEL", "لعبة جديدة" };

    private string[] sscoreTable = { "Score Table", "Puan Tablosu", "Ergebnistabelle", "جدول النتيجة" };

    private string[] sPlayAgin = { "Play Again!", "Tekrar oyna!", "Spiel nochmal", "العب مرة أخرى" };


    /// <summary>
    /// These toast arrays are public and are not written here. They keep the same four-entry
    /// language order as the button arrays.
    /// </summary>
    [Header("Toasts")]
    public string[] didNotUsePrev= { "Did Not Use before open", "Köşeden taş çekildiyse el açılmalıdır", "Nicht vor dem Öffnen verwendet", "لم تستخدم قبل فتح" };
    public string[] discardJokerPenalty = { "Discard Joker Penalty!", "Joker atttınız 101 ceza", "Joker-Strafe verwerfen", "تجاهل جوكر جزاء" };
    public string[] discardUsableTilePenalty = { "Discard Usable Tile 101 Penalty!", "İşleyen taş attınız 101 ceza", "Verarbeiteter Stein", "الحجر المعامل فعلت 101 العقوبات" };
    public string[] firstRound = { "First round you can not open!", "İlk elde taşlarınızı açamazsınız", "Sie können nicht öffnen", "الجولة الأولى لا يمكنك فتح البطاقة على الشبكة" };
    public string[] beforeOpen = { "you need to draw card!", "Taş çekmeden atamazsınız", "Sie eine Karte ziehen", "قبل فتح البطاقات تحتاج إلى رسم بطاقة" };
    public string[] sopenPair = { "you open pair,can not open sequence", "Çift açtıysanız seri taş ekleyemezsiniz", "können Sie die Sequenz nicht öffnen", "إذا قمت بفتح الزوج ، لا يمكنك فتح التسلسل" };
    public string[] notEnoughPoints = { "Not enough points!", "Yeterli sayınız yok!", "Nicht genügend Punkte!", "لا ما يكفي من النقاط" };
    public string[] didntUseDiscard = {"Didn't use discard card before open", "Taş açmadan, taş çekemezsiniz" , "Didn't use discard card before open", "لم تستخدم بطاقة تجاهل قبل فتحها على جدول الشبكة" };
    public string[] notEnoughPairs = {"Not enough pairs!", "Yeterli çiftiniz yok!", "Nicht genug Paar", "لا يكفي الزوج" };
    public string[] youWon = { "You won ","Kazandın ","Sie gewonnen ", "أنت ربحت " };
    public string[] coins = { " coins", " altın "," Münzen", "عملات معدنية " };
    public string[] youSwap = { "You swap your card with joker","Karti joker ile değiştirin", "Sie tauschen Ihre Karte mit Joker", "يمكنك مبادلة بطاقتك مع جوكر"  };
    public string[] finish = { "Finish","Bitir", "Fertig", "إنهاء" };
    public string[] cantIslePairs = { "You can't discard pair", "Çift taş işleyemessiniz" , "Sie können kein Paar löschen", "لا يمكنك تجاهل الزوج" };


    // Use this for initialization
    void Start ()
    {
        // This runs only once, in Start, so a language stored later takes effect only when this
        // object starts again.
        UpdateLanguage();
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void UpdateLanguage()
    {
        // With no stored choice, the index falls back to 0, the English column. A stored value
        // outside 0 to 3 makes every lookup below throw IndexOutOfRangeException.
        if (PlayerPrefs.HasKey("Language"))
        {
            language = PlayerPrefs.GetInt("Language");
        }
        else
        {
            language = 0;
        }

        // Fills name[0], name[1] and name[2] from row language, so name needs at least three
        // elements. For example, language 1 gives Ece, Mehmet and Arda.
        for (int i = 0; i < 3; i++)
        {
            name[i].text = sname[language,i];
        }

        sortSeq.text = ssortSeq[language];
        sortPair.text = ssortPair[language];
        openPair.text = sOpenPair[language];
        openSeq.text = ssopenSeq[language];
        add.text = sadd[language];
        yes.text = syes[language];
        no.text = sno[language];
        nextGame.text = snextGame[language];
        newGame.text = sNewGame[language];

        

        // The two score-table labels share one string, and so do the two play-again labels, so
        // both arrays need at least two elements.
        scoreTable[0].text = sscoreTable[language];
        scoreTable[1].text = sscoreTable[language];

        playAgain[0].text = sPlayAgin[language];
        playAgain[1].text = sPlayAgin[language];

        wannaQuit.text = swannaQuit[language];

        // Index 2 holds the German strings, several of which are longer or split over three lines.
        // For that index the buttons shrink to 18. Every other index uses 30, and 45 for the add
        // button.
        if (language != 2)
        {
            sortPair.fontSize = 30;
            sortSeq.fontSize = 30;
            openPair.fontSize = 30;
            openSeq.fontSize = 30;
            add.fontSize = 45;
        }
        else
        {
            sortPair.fontSize = 18;
            sortSeq.fontSize = 18;
            openPair.fontSize = 18;
            openSeq.fontSize = 18;
            add.fontSize = 18;
        }
    }
}
