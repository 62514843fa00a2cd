/*
 * Holds the game's UI labels in four languages and writes them into the scene's Text components.
 * Each string array is indexed by a language number: 0 English, 1 Turkish, 2 German and 3 Arabic,
 * which is the order of the sLanguage names. The chosen number is kept in PlayerPrefs under
 * "Language". Start applies it once, and setLanguage stores a new value and applies it again.
 * updateLanguage reads the stored index and fills every assigned label, including repeated room
 * rows and shop buttons. It also adjusts a few layouts per language, such as word order on the buy
 * buttons and one font size.
 */
using UnityEngine;
using UnityEngine.UI;

public class TranslationManager : MonoBehaviour
{

    /// <summary>
    /// Every array here needs at least four entries, because updateLanguage indexes them directly
    /// with the stored language number.
    /// </summary>
    string[] sGameSpeed = { "GAME SPEED", "Oyun Hızı", "SPIELGESCHWINDIGKEIT", "لعبة السرعة" };
    string[] sGameMode = { "GAME MODE", "OYUN MODU", "SPIELMODUS", "نوع اللعبة" };
    /// <summary>
    /// Each language's own name. updateLanguage shows the current one in the language label.
    /// </summary>
    string[] sLanguage = { "English", "Türkçe", "Deutsch", "العربية" };
    string[] sSlow = { "SLOW", "YAVAȘ", "SCHLEPPEND", "بطيء" };
    string[] sMedium = { "MEDIUM", "ORTA", "MITTEL", "متوسط" };
    string[] sFast = { "FAST", "HIZLI", "SCHNELL", "بسرعة" };

    string[] SsetBet = { "SET BET", "Bahis", "Wette setzen", "تعيين الرهان" };
    string[] Snormal = { "Normal", "Katlamasız", "Normal", "عادي" };
    string[] SFolding = { "Folding", "Katlamalı", "Falten", "للطي" };

    string[] SEasy = { "Easy", "Kolay", "Einfach", "سهل" };
    string[] SHard = { "Hard", "Zor", "Schwer", "الصعب" };

    string[] sPlay = { "Play", "Hemen Oyna", "Spielen", "لعب" };
    string[] sMarket = { "Market", "Market", "Market", "سوق" };
    string[] sStatistics = { "Statistics", "İstatistikler", "Statistiken", "الإحصاء" };

    string[] sBet = { "BET", "BAHIS", "WETTE", "رهان" };
    string[] sWin = { "WIN", "ÖDÜL", "SIEG", "يفوز" };
    string[] sRoom = { "ROOM", "SALON", "ZIMMER", "قاعة" };
    string[] sRound = { "ROUNDS", "OYUN SAYISI", "RUNDEN", "جولات" };
    string[] sWatch = { "WATCH VIDEO", "VİDEO İZLE", "SCHAU VIDEO", "شاهد الفيديو" };
    string[] sFor20 = { "FOR 20", "20 İÇİN", "FÜR 20", "لمدة 20" };
    string[] sGold = { "GOLD", "ALTIN", "GOLD", "ذهب" };
    /// <summary>
    /// The newlines split the greeting and the coin amount onto separate lines in the daily-gift
    /// panel.
    /// </summary>
    string[] sDaily = { "Daily Gift!\n\n+ 50 coins", "Günlük hediye!\n\n+ 50 para", "Tägliches Geschenk!\n\n+ 50 Münzen", "هدية يومية!\n\n+ 50 عملات معدنية" };

    string[] sAcv = { "Achievements", "Başarılar", "Erfolge", "الإنجازات" };
    string[] sLead = { "Leaderboard", "Liderlik sıralaması", "Bestenliste", "المتصدرين" };

    string[] sInformation = { "Information", "Bilgi", "Information", "معلومات" };
    string[] sCopy = { "Copyright© SOLNETEC LTD.", "Tescil Hakkı© SOLNETEC LTD." , "Urheberrechte © SOLNETEC LTD.", "Copyright© SOLNETEC LTD." };
    string[] sQuestions = { "For your questions\n  contact@gamestudio.example", "Sorularınız için\n  contact@gamestudio.example", "Für Ihre Fragen\n contact@gamestudio.example",  "contact@gamestudio.example\n لأسئلتك"  };
    string[] sOk = { "OKEY", "TAMAM", "OK", "حسنا" };
    /// <summary>
    /// One long rules text per language, each built by concatenating literal pieces. updateLanguage
    /// places it between the heading and the information block of the information panel.
    /// </summary>
    string[] sRules = { 
        "-The aim of the game is to finish the game with as few points as possible. The person who finishes the game with the least number of games you play wins the game. -The game features two difficulty levels, Easy and Hard. You can see the stones that operate at the easy level and you can manipulate the table by clicking on the button, if you wish, by clicking on the button. " +
        "\n\n-You can't see the stones that are hard enough so you need to play more carefully so you don't get punished" +
        "\n\n-You can not pull the player's hand without opening the stones if you pull 101 penalty points. But you can get the stone to try and then put the stone back by pressing the put button on the stone." +
        "\n\n- You can see more clearly opened hands by pressing the magnifying glass button" +
        "\n\n- If there are wildcards and you have a stone with the same value as that wildcard, you can change it by dragging the stone on the wildcard." +
        "\n\n-In front of the game opened in the game with more than 1 opened you have to open for example 101 if you have someone you have to open at least 102. Likewise, if you have 5 pairs, you must open at least 6 pairs. There is no such rule when you play in normal game mode." +
        "\n\n- 12 13 1 on the same colored stones are not accepted as perp." +
        "\n\n- If you assign a player to the side player, you will receive 101 penalty points. In the same way if you throw a joker 101 will receive a penalty." +
        "\n\n-There are 5 different rooms in this room. You can multiply the amount of gold you will earn as you increase the number of games you will play at the bottom." +
        "\n\n-You can see your current gold and how much gold you win if you win the game." +
        "\n\n- If a player runs out with a wildcard, you will get a penalty of 202 if another player runs out or if the player runs out of stones." +
        "\n\n-If you have opened your stones but the other player is finished or the stones you can buy are finished, the total number of stones on the board will be reflected to your score and if you open the pair, the number on the board will be 2 times the score." +
        "\n\n- If you finish all the stones in your hand you will get -101 points if you finish the double if you get -202. If you finish your stones directly without opening -202 points." +
        "\n\n- No indication." +
        "\n\n- 21 stones are distributed to everyone. 22 stones will be distributed to the person to begin.",
        "-Oyunun amacı mümkün alduğu kadar az puanla oyunu bitirmektir. Oynadığınız oyun sayısı kadar en az puanla oyunu bitiren kişi oyunu kazanır.  -Oyunda Kolay ve Zor şeklinde iki farklı zorluk seviyesi bulunuyor. Kolay seviyede işleyen taşlarını görebilirsiniz ve masaya isterseniz sürerkleyerek isterseniz işle butonuna tıklayarak işleyebilirsiniz." +
        "\n\n-Zor seviyede işleyen taşları göremezsiniz bu yüzden ceza almamanız için daha dikkatli oynamaniz gerekicek" +
        "-Yan oyuncunun taşlarını el açmadan çekemezsiniz eğer çekerseniz 101 ceza puanı alırsınız. Fakat elinizde denemek için taşı alabilirsiniz daha sonra taş üzerindeki geri koy butonuna basarak taşı geri koyabilirsiniz." +
        "\n\n-Büyüteç butonuna basarak tablo ekranını büyüterek açılan elleri daha net bir şekilde görebilirsiniz" +
        "-Masada joker varsa ve sizde de o joker ile aynı değere sahip bir taş varsa, jokerin üzerinde sizdeki taşı sürükleyerek değiştirebilirsiniz." +
        "-Katlamalı oyun modunda açılan elin 1 fazlası ile açmak zorundasınız Örneğin 101 açan birisi varsa sizin en az 102 ile açmanız gerekir. Aynı şekilde eğer 5 çift açan birisi varsa sizin en az 6 çift açmanız gerekir. Normal oyun modunda oynadığınızda böyle bir kural bulunmamaktadır." +
        "\n\n-Aynı renkli taşlardaki 12 13 1 per olarak kabul edilmiyor" +
        "-Tabloda işlenecebilircek bir taşı eğer yan oyuncuya atarsanız 101 ceza puanı alırsınız. Aynı şekilde joker atarsanızda 101 ceza alırsınız." +
        "-Oyunda 5 farklı oda bulunmaktadır bu odalarda kazanacağınız altın miktarları artmaktadır. Altta oynayacağınız oyun sayısını arttırdıkça kazanacağınız altın miktarını katlayabilirsiniz." +
        "\n\n-Oyun başlama ekranında mevcut altınınızı ve oyunu kazanmanız durumunda ne kadar altınınız olacağını görebilirsiniz." +
        "-Oyunu eğer hiç açmadan başka bir oyuncu biterse veya ortaki taşlar biterse 202 ceza alırsınız eğer bir kişi joker ile bitmişse 404 ceza alırsınız." +
        "-Eğer taşlarınızı açmışsanız fakat diğer oyuncu bitmişse veya alabileceğiniz taşlar bitmişse tahtadaki taşlar toplamı size puanınıza yansır çift açmışsanız eğer tahtadaki sayıların 2 katı puan olarak yansır." +
        "\n\n-Elinizdeki bütün taşları bitirirseniz eğer -101 puan alırsınız eğer çift olarak biterseniz -202 alırsınız. Eğer taşlarınız açmadan direk olarak biterseniz -202 puan alırsınız." +
        "\n\n-Gösterge gösterme yoktur." +
        "\n\n-Herkese 21 taş dağıtılır. Ele başlayacak kişiye 22 taş dağıtılır.",
        "-Das Ziel des Spiels ist es, das Spiel mit möglichst wenigen Punkten zu beenden. Die Person, die das Spiel mit der geringsten Anzahl von Spielen beendet, gewinnt das Spiel. " +
        "\n\n- Das Spiel bietet zwei Schwierigkeitsstufen, Easy und Hard. Sie können die Steine \u200B\u200Bsehen, die auf der einfachen Ebene funktionieren, und Sie können den Tisch manipulieren, indem Sie auf die Schaltfläche klicken, wenn Sie möchten, indem Sie auf die Schaltfläche klicken." +
        "\n\n-Sie können die Steine \u200B\u200Bnicht sehen, die hart genug sind, also musst du vorsichtiger spielen, damit du nicht bestraft wirst" +
        "\n\n- Sie können die Hand des Spielers nicht ziehen, ohne die Steine \u200B\u200Bzu öffnen, wenn Sie 101 Strafpunkte ziehen. Aber Sie können den Stein dazu bringen, es zu versuchen, und dann den Stein zurücklegen, indem Sie den Put-Knopf auf den Stein drücken." +
        "\n\n- Durch Drücken der Lupentaste können Sie die geöffneten Hände klarer sehen." +
        "\n\n- Wenn es Platzhalter gibt und Sie einen Stein mit demselben Wert wie diesen Platzhalter haben, können Sie ihn ändern, indem Sie den Stein auf den Platzhalter ziehen." +
        "\n\n- Vor dem Spiel mit mehr als einem geöffneten Spiel müssen Sie beispielsweise 101 öffnen, wenn Sie jemanden haben, der mindestens 102 geöffnet hat. Wenn Sie 5 Paare haben, müssen Sie mindestens 6 öffnen Paare. Es gibt keine solche Regel, wenn Sie im normalen Spielmodus spielen. " +
        "\n\n- 12 13 1 auf den gleichfarbigen Steinen werden nicht als Täter akzeptiert." +
        "\n\n- Wenn Sie dem Nebenspieler einen Spieler zuweisen, erhalten Sie 101 Strafpunkte. Auf dieselbe Weise, wenn Sie einen Joker 101 werfen, erhalten Sie eine Strafe." +
        "\n\nEs gibt 5 verschiedene Räume in diesem Raum. Sie können die Goldmenge, die Sie verdienen, multiplizieren, wenn Sie die Anzahl der Spiele erhöhen, die Sie unten spielen." +
        "\n\n-Sie können Ihr aktuelles Gold sehen und wie viel Gold Sie gewinnen, wenn Sie das Spiel gewinnen." +
        "\n\n- Wenn ein Spieler mit einer Wildcard ausfällt, erhalten Sie eine Strafe von 202, wenn ein anderer Spieler ausfällt oder der Spieler keine Steine \u200B\u200Bmehr hat." +
        "\n\n- Wenn Sie Ihre Steine \u200B\u200Bgeöffnet haben, der andere Spieler aber bereits fertig ist oder die Steine, die Sie kaufen können, fertig sind, wird die Gesamtzahl der Steine \u200B\u200Bauf dem Spielbrett in Ihrem Punktestand angezeigt und wenn Sie das Paar öffnen, wird die Anzahl auf dem Spielbrett angezeigt wird 2 mal die Punktzahl sein. " +
        "\n\n- Wenn Sie alle Steine \u200B\u200Bin Ihrer Hand beenden, erhalten Sie -101 Punkte, wenn Sie das Doppel beenden, wenn Sie -202 erhalten. Wenn Sie Ihre Steine \u200B\u200Bdirekt beenden, ohne -202 Punkte zu eröffnen." +
        "\n\n- Keine Angabe." +
        "\n\n- 21 Steine \u200B\u200Bwerden an alle verteilt. 22 Steine \u200B\u200Bwerden an die Person verteilt, um zu beginnen.",
        " لهدف من اللعبة هو إنهاء اللعبة بأقل عدد ممكن من النقاط. الشخص الذي ينهي اللعبة بأقل عدد من المباريات التي تلعبها يفوز باللعبة. " +
        "\n\n-تتميز اللعبة بمستويين من الصعوبة ، سهلة وصعبة. يمكنك رؤية الأحجار التي تعمل على المستوى السهل ويمكنك التعامل مع الطاولة عن طريق النقر على الزر ، إذا كنت ترغب في ذلك ، من خلال النقر على الزر." +
        "\n\n- لا يمكنك رؤية الأحجار التي تكون صلبة بما يكفي ، لذلك عليك اللعب بشكل أكثر دقة حتى لا تُعاقب" +
        "\n\n- لا يمكنك سحب يد اللاعب دون فتح الحجارة إذا قمت بسحب 101 نقطة جزاء. ولكن يمكنك الحصول على حجر في محاولة ثم وضع الحجر مرة أخرى عن طريق الضغط على زر وضع على الحجر" +
        "\n\n- يمكنك مشاهدة توزيعات ورق أكثر وضوحًا عن طريق الضغط على زر العدسة المكبرة" +
        "\n\n- إذا كانت هناك أحرف بدل وكان لديك حجر بنفس قيمة حرف البدل هذا ، فيمكنك تغييره عن طريق سحب الحجر على حرف البدل" +
        "\n\n- أمام اللعبة المفتوحة في اللعبة مع أكثر من 1 فتح يجب عليك فتح على سبيل المثال 101 إذا كان لديك شخص ما لفتح 102 على الأقل. وبالمثل ، إذا كان لديك 5 أزواج ، يجب فتح 6 على الأقل لا توجد مثل هذه القاعدة عند اللعب في وضع اللعبة العادي. " +
        "\n\n- 12 13 1 على نفس الأحجار الملونة لا يتم قبولها على أنها perp." +
        "\n\n- إذا عيّنت لاعبًا لاعبًا جانبيًا ، فستتلقى 101 نقطة جزاء. وبنفس الطريقة إذا تلقيت مهرجًا 101 ، فستتلقى عقوبة" +
        "\n\nهناك 5 غرف مختلفة في هذه الغرفة. يمكنك مضاعفة كمية الذهب التي ستكسبها كلما زادت عدد الألعاب التي ستلعبها في الأسفل." +
        "\n\n- يمكنك مشاهدة الذهب الحالي ومقدار الفوز الذي تحققه في حالة الفوز بالمباراة" +
        "\n\n- إذا نفد لاعب بحرف بدل ، ستحصل على عقوبة 202 إذا نفد لاعب آخر أو إذا نفد اللاعب من الحجارة." +
        "\n\n- إذا كنت قد فتحت الحجارة الخاصة بك ولكن تم الانتهاء من اللاعب الآخر أو الانتهاء من الحجارة يمكنك شراء ، سوف تنعكس العدد الكلي للحجارة على لوحة درجاتك وإذا فتحت الزوج ، الرقم على السبورة سيكون 2 أضعاف النقاط " +
        "\n\n- إذا أنهيت كل الحجارة في يدك ستحصل على -101 نقطة إذا أنهيت الرمية المزدوجة إذا حصلت على -202. إذا أنهيت حصانك مباشرة دون فتح -202 نقطة." +
        "\n\n- لا يوجد مؤشر." +
        "\n\n- يتم توزيع 21 حجارة على الجميع وسيتم توزيع 22 حجارة على الشخص للبدء."
    };
    /// <summary>
    /// Heading shown at the top of the combined information text.
    /// </summary>
    string[] sHowitWork = { "How It Work", "Kurallar", "Wie es funktioniert", "كيف تعمل" };

    string[] sBuy = { "Buy", "Satın Al", "Kaufen", "يشترى" };
    string[] sNoAds = { "NO ADS", "REKLAMSIZ", "WERBEFREI", " أي إعلانات" };
    /// <summary>
    /// Unlike the arrays above, both price arrays are indexed by shop button (0 to 3), not by
    /// language. Each updateLanguage call reads only one of them.
    /// </summary>
    string[] priceDollar = { "TRY 4.99", "TRY 13.99", "TRY 22.99", "TRY 49.99" };
    string[] priceLira = { "TRY 4.99", "TRY 13.99", "TRY 22.99", "TRY 49.99" };


    /// <summary>
    /// The Inspector-assigned labels below are all written by updateLanguage. Any of them left
    /// unassigned would stop the update when that label is reached.
    /// </summary>
    [Header("Settings")]
    public Text gameSpeed;
    public Text gameMode;
    public Text language;
    public Text slow;
    public Text medium;
    public Text fast;

    public Text setBet;
    public Text normal;
    public Text folding;

    public Text gameeasy;
    public Text gamehard;

    [Header("Main Screen")]
    public Text play;
    public Text market;
    public Text statistics;

    [Header("Set bet")]
    public Text[] bet;
    public Text[] win;
    public Text[] room;
    /// <summary>
    /// Entry 0 takes the "for 20" part and entry 1 takes the gold word of the watch-video reward.
    /// </summary>
    public Text[] watchVideo;
    public Text rounds;

    [Header("Stats")]
    public Text acv;
    public Text lead;

    [Header("Daily")]
    public Text daily;
    public Text ok2;


    [Header("Information")]
    public Text information;
    public Text ok;

    [Header("Shop")]
    public Text removeAds;
    /// <summary>
    /// Four shop buttons, matched one-to-one with the price arrays by index.
    /// </summary>
    public Text[] buy;

    private void Start()
    {
        // Applies the saved language, or English when none is saved, as soon as the object starts.
        updateLanguage();
    }

    void Update()
    {
        
    }
     
    /// <summary>
    /// Persists the choice before refreshing, so later Start calls, including those after a
    /// restart, read the same index. Values outside 0 to 3 are stored as given and then fail inside
    /// updateLanguage when it indexes the arrays.
    /// </summary>
    public void setLanguage(int language)
    {
        PlayerPrefs.SetInt("Language", language);
        updateLanguage();
    }

    public void updateLanguage(){
        // Defaults to 0, English, when no language has been saved yet.
        int curLang = (PlayerPrefs.HasKey("Language")) ? PlayerPrefs.GetInt("Language") : 0;

        gameSpeed.text = sGameSpeed[curLang];
        gameMode.text = sGameMode[curLang];
        language.text = sLanguage[curLang];
        slow.text = sSlow[curLang];
        medium.text = sMedium[curLang];
        fast.text = sFast[curLang];
        setBet.text = SsetBet[curLang];
        normal.text = Snormal[curLang];
        folding.text = SFolding[curLang];
        gameeasy.text = SEasy[curLang];
        gamehard.text = SHard[curLang];
        play.text = sPlay[curLang];
        statistics.text = sStatistics[curLang];
        market.text = sMarket[curLang];

        // Fills the five room rows. For i = 2 in English, the room label becomes " ROOM 3". The
        // leading space is part of each label.
        for (int i = 0; i < 5; i++){
            room[i].text = " " + sRoom[curLang] + " " + (i + 1).ToString();
            bet[i].text = sBet[curLang];
            win[i].text = sWin[curLang];
        }

        rounds.text = sRound[curLang];
        // The sixth room slot is the watch-video row, so it gets the video text instead of a
        // numbered room name.
        room[5].text = " " + sWatch[curLang];
        watchVideo[0].text = " " + sFor20[curLang];
        watchVideo[1].text = " " + sGold[curLang];
        acv.text = sAcv[curLang];
        lead.text = sLead[curLang];
        information.text = sHowitWork[curLang] + "\n\n" + sRules[curLang] + "\n\n" + sInformation[curLang] + "\n\n" + sCopy[curLang] + "\n\n" + sQuestions[curLang];
        ok.text = sOk[curLang];
        daily.text = sDaily[curLang];
        // The daily-gift panel reuses the same OK word as the information panel.
        ok2.text = sOk[curLang];
        removeAds.text = sNoAds[curLang];



        // Turkish (1) reads from priceLira. Every other language reads from priceDollar.
        if (curLang != 1)
        {
            for (int i = 0; i < 4; i++)
            {
                // Arabic (3) puts the price before the word. For button 0, English gives "Buy TRY
                // 4.99", while Arabic gives "TRY 4.99" followed by its word for buy.
                if (curLang != 3){
                    buy[i].text = sBuy[curLang] + " " + priceDollar[i];
                }else {
                    buy[i].text = priceDollar[i] + " " + sBuy[curLang];
                }

            }
        }else {
            for (int i = 0; i < 4; i++)
            {
                    // Turkish keeps the word first, so button 0 reads "Satın Al TRY 4.99".
                    buy[i].text = sBuy[curLang] + " " + priceLira[i];
            }
        }

        // German gets a smaller game-speed font, 30 instead of 45. The else branch is needed so
        // that switching away from German restores the size, because fontSize otherwise keeps its
        // last value.
        if (curLang == 2){
            gameSpeed.fontSize = 30;
        }else {
            gameSpeed.fontSize = 45;
        }

    }

}
