/*
 * Defines a slot-machine theme: its grid, cards, bets, bet lines, frame art and a pool that spawns
 * card and row-animation objects. On enable, an offline theme registers itself by key in the
 * static collection and builds its pool at once. An online theme instead builds ThemeData for the
 * Panda folder and downloads the images. Only on success does it turn them into sprites, card
 * clones, bet lines and blurred rows, and then build the pool. The Get methods spawn clones from
 * that pool by object name, so InitializeTheme must have run first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SlotTheme : MonoBehaviour
{
    // themes collection
    public static Dictionary<string, SlotTheme> collection = new Dictionary<string, SlotTheme>();

    public bool online = false;
    public ThemeData data;
    public DownloadedThemeImages downloadedImages;

    //global
    public string key;
    /// <summary>
    /// x times y is the cell count GetRandomCards fills; for example, 5 x 3 gives 15 cards.
    /// </summary>
    public Int2D gridSize;
    public Sprite backgroundSprite;
    public Sprite frameSprite;
    public Sprite frameBgSprite;
    public Color color;
    // local
    public SlotCard cardPrefab;
    public Transform rowAnimation;
    public Transform jackPotRowAnim;
    /// <summary>
    /// After a download, regular cards come first with ids from 1 upward, followed by wild,
    /// scatter, bonus and jackpot when their URLs are set; GetRandomCards indexes this list
    /// directly.
    /// </summary>
    public List<SlotCard> cards = new List<SlotCard>();
    public List<double> bets = new List<double>();
    public List<BetLine> betLines = new List<BetLine>();
    public Sprite background;
    public Image splash_;

    public Image Splash_name;

    public Transform frame;
    public Transform frameBg;
    public Sprite betLinesSprite;
    public AudioClip machineMusic;
    public OPool pool;
    public GameObject machine;

    /// <summary>
    /// The folder on this machine that holds the downloadable themes: SLOT_THEMES, else
    /// local_downloads in the app's data folder.
    /// </summary>
    public static string themesFolder = System.Environment.GetEnvironmentVariable("SLOT_THEMES")
        ?? System.IO.Path.Combine(Application.persistentDataPath, "local_downloads");

    /// <summary>
    /// Builds ThemeData from the themes folder; bonus and wild URLs stay null, so those cards
    /// are skipped.
    /// </summary>
    public void DownloadTheme()
    {
        // AbsoluteUri turns the local folder path into a file URI, and the trailing slash lets
        // file names be appended directly.
        string urlPrefix = new System.Uri(System.IO.Path.Combine(themesFolder, "Slots/Themes/Panda/")).AbsoluteUri;
        data = new ThemeData();
        data.gridX = 5;
        data.gridY = 3;
        data.bets = new List<double>() { 5, 10, 15, 20 };
        data.maxBetLines = 25;
        data.bgUrl = urlPrefix + "bg.png";
        data.frameBgUrl = urlPrefix + "2.png";
        data.frameUrl = urlPrefix + "2.png";
        data.betLinesImageUrl = urlPrefix + "BetLines.png";
        // Seven regular cards; every per-card array below must match this length, since
        // OnThemeDownload indexes each of them by card.
        data.cardsUrl = new string[7];
        data.cardsUrl[0] = urlPrefix + "01.png";
        data.cardsUrl[1] = urlPrefix + "03.png";
        data.cardsUrl[2] = urlPrefix + "04.png";
        data.cardsUrl[3] = urlPrefix + "05.png";
        data.cardsUrl[4] = urlPrefix + "06.png";
        data.cardsUrl[5] = urlPrefix + "07.png";
        data.cardsUrl[6] = urlPrefix + "12.png";
        data.cardsAnimSheetUrl = new string[7];
        data.cardsAnimSheetUrl[0] = urlPrefix + "effect_003.png";
        data.cardsAnimSheetUrl[1] = urlPrefix + "effect_003.png";
        data.cardsAnimSheetUrl[2] = urlPrefix + "effect_003.png";
        data.cardsAnimSheetUrl[3] = urlPrefix + "effect_003.png";
        data.cardsAnimSheetUrl[4] = urlPrefix + "effect_003.png";
        data.cardsAnimSheetUrl[5] = urlPrefix + "effect_003.png";
        data.cardsAnimSheetUrl[6] = urlPrefix + "effect_003.png";
        data.cardsAnimSheetGridSize = new int[7];
        data.cardsAnimSheetGridSize[0] = 5;
        data.cardsAnimSheetGridSize[1] = 5;
        data.cardsAnimSheetGridSize[2] = 5;
        data.cardsAnimSheetGridSize[3] = 5;
        data.cardsAnimSheetGridSize[4] = 5;
        data.cardsAnimSheetGridSize[5] = 5;
        data.cardsAnimSheetGridSize[6] = 5;
        // Column i holds card i's multiplier for each match count, so card 0 ends up with
        // multipliers {0, 20, 30, 50, 0, 0}; the 6x and 7x arrays are all zero.
        data.cardsMultifplier2x = new int[] { 0, 0, 0 ,10,10,10 , 10 };
        data.cardsMultifplier3x = new int[] { 20, 20, 20, 20, 20, 20, 20 };
        data.cardsMultifplier4x = new int[] { 30, 30, 30, 30, 30, 30, 30 };
        data.cardsMultifplier5x = new int[] { 50, 50,50, 50, 50, 50, 40 };
        data.cardsMultifplier6x = new int[7];
        data.cardsMultifplier7x = new int[7];
        data.blurredRowsUrl = new string[4];
        data.blurredRowsUrl[0] = urlPrefix + "anim1.png";
        data.blurredRowsUrl[1] = urlPrefix + "anim2.png";
        data.blurredRowsUrl[2] = urlPrefix + "anim3.png";
        data.blurredRowsUrl[3] = urlPrefix + "anim4.png";
        data.jackpotCardUrl = urlPrefix + "21.png";
        data.jackpotCardAnimSheetUrl = urlPrefix + "effect_003.png";
        data.jackpotCardAnimSheetGridSize = 5;
        data.scatterCardUrl = urlPrefix + "20.png";
        data.scatterCardAnimSheetUrl = urlPrefix + "effect_003.png";
        data.scatterCardAnimSheetGridSize = 5;

        // A fresh downloader is made on each call, and the handler is attached before Start so
        // that Ended can reach it.
        downloadedImages = new DownloadedThemeImages();
        downloadedImages.Ended += OnThemeDownload;
        downloadedImages.Start(data);
    }
    public void OnThemeDownload(bool success)
    {
        print("OnThemeDownload " + success);
        // Detached first so this downloader calls back only once; on failure nothing below runs,
        // and no sprites, cards or pool are built.
        downloadedImages.Ended -= OnThemeDownload;
        if (success)
        {
            int count = 0;
            //set grid size
            gridSize.x = data.gridX;
            gridSize.y = data.gridY;

            //background
            background = CreateSprite(ref downloadedImages.bg);

            //cards
            cards = new List<SlotCard>();
            SlotCard tmpCard = null;
            count = downloadedImages.cards.Length;
            for (int i = 0; i < count; i++)
            {
                tmpCard = Instantiate<SlotCard>(cardPrefab);
                // SetParent keeps world scale by default, so the local scale is reset to one
                // afterwards.
                tmpCard.transform.SetParent(cardPrefab.transform.parent);
                tmpCard.transform.localScale = Vector3.one;
                // Ids start at 1, so card i gets id i + 1 and the name "card" + id, which GetCard
                // later spawns by.
                tmpCard.id = i + 1;
                tmpCard.gameObject.name = "card" + tmpCard.id;
                tmpCard.image.sprite = CreateSprite(ref downloadedImages.cards[i]);
                tmpCard.anim.GetComponent<SheetAnimation>().SetImage(downloadedImages.cardsAnimSheet[i],
                    data.cardsAnimSheetGridSize[i], data.cardsAnimSheetGridSize[i],
                    false);
                tmpCard.multipliers = new int[] { data.cardsMultifplier2x[i], data.cardsMultifplier3x[i], data.cardsMultifplier4x[i],
                    data.cardsMultifplier5x[i],data.cardsMultifplier6x[i],data.cardsMultifplier7x[i]};
                cards.Add(tmpCard);
            }
            //Wild card
            if (!string.IsNullOrEmpty(data.wildCardUrl))
            {
                tmpCard = Instantiate<SlotCard>(cardPrefab);
                tmpCard.transform.SetParent(cardPrefab.transform.parent);
                tmpCard.transform.localScale = Vector3.one;
                // Special cards take fixed ids from GameStatics and get no multipliers here.
                tmpCard.id = GameStatics.WildCardID;
                tmpCard.gameObject.name = "card" + tmpCard.id;
                tmpCard.image.sprite = CreateSprite(ref downloadedImages.wildCard);
                tmpCard.anim.GetComponent<SheetAnimation>().SetImage(downloadedImages.wildCardAnimSheet,
                    data.wildCardAnimSheetGridSize, data.wildCardAnimSheetGridSize,
                    false);
                cards.Add(tmpCard);
            }
            //Scatter card
            if (!string.IsNullOrEmpty(data.scatterCardUrl))
            {
                tmpCard = Instantiate<SlotCard>(cardPrefab);
                tmpCard.transform.SetParent(cardPrefab.transform.parent);
                tmpCard.transform.localScale = Vector3.one;
                tmpCard.id = GameStatics.ScatterCardID;
                tmpCard.gameObject.name = "card" + tmpCard.id;
                tmpCard.image.sprite = CreateSprite(ref downloadedImages.scatterCard);
                tmpCard.anim.GetComponent<SheetAnimation>().SetImage(downloadedImages.scatterCardAnimSheet,
                    data.scatterCardAnimSheetGridSize, data.scatterCardAnimSheetGridSize,
                    false);
                cards.Add(tmpCard);
            }
            //Bonus card
            if (!string.IsNullOrEmpty(data.bonusCardUrl))
            {
                tmpCard = Instantiate<SlotCard>(cardPrefab);
                tmpCard.transform.SetParent(cardPrefab.transform.parent);
                tmpCard.transform.localScale = Vector3.one;
                tmpCard.id = GameStatics.BonusCardID;
                tmpCard.gameObject.name = "card" + tmpCard.id;
                tmpCard.image.sprite = CreateSprite(ref downloadedImages.bonusCard);
                tmpCard.anim.GetComponent<SheetAnimation>().SetImage(downloadedImages.bonusCardAnimSheet,
                    data.bonusCardAnimSheetGridSize, data.bonusCardAnimSheetGridSize,
                    false);
                cards.Add(tmpCard);

            }
            //Jackpot card
            if (!string.IsNullOrEmpty(data.jackpotCardUrl))
            {
                tmpCard = Instantiate<SlotCard>(cardPrefab);
                tmpCard.transform.SetParent(cardPrefab.transform.parent);
                tmpCard.transform.localScale = Vector3.one;
                tmpCard.id = GameStatics.JackpotCardID;
                tmpCard.gameObject.name = "card" + tmpCard.id;
                tmpCard.image.sprite = CreateSprite(ref downloadedImages.jackpotCard);
                tmpCard.anim.GetComponent<SheetAnimation>().SetImage(downloadedImages.jackpotCardAnimSheet,
                    data.jackpotCardAnimSheetGridSize, data.jackpotCardAnimSheetGridSize,
                    false);
                cards.Add(tmpCard);
            }

            //bets
            bets = data.bets;
            // Bet lines are generated from the grid size and maxBetLines, not read from this
            // image.
            betLinesSprite = CreateSprite(ref downloadedImages.betLinesImage);

            betLines = BetLine.GetList(gridSize.x, gridSize.y, data.maxBetLines);

            //frame and framebg
            frame.GetComponent<Image>().sprite = CreateSprite(ref downloadedImages.frame);
            frameBg.GetComponent<Image>().sprite = CreateSprite(ref downloadedImages.frameBg);

            // Children wrap around the blurred textures: with 4 textures and 6 children, children
            // 4 and 5 reuse textures 0 and 1. The modulo needs at least one texture.
            count = downloadedImages.blurredRows.Length;
            //blurred rows
            for (int i = 0; i < rowAnimation.childCount; i++)
            {
                rowAnimation.GetChild(i).GetComponent<Image>().sprite = CreateSprite(ref downloadedImages.blurredRows[i % count]);
            }

            InitializeTheme();
        }
    }
    Sprite CreateSprite(ref Texture2D tex)
    {
        // Uses the whole texture with a centered pivot.
        return Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(.5f, .5f));
    }
    void OnEnable()
    {
        // Online themes are not added to collection here; they build their pool only after a
        // successful download.
        if (online)
        {
            DownloadTheme();
        }
        else
        {
            // A second theme with the same key leaves the first entry in place.
            if (!collection.ContainsKey(key)) collection.Add(key, this);
            InitializeTheme();
        }
    }
    void OnDisable()
    {
        if (collection.ContainsKey(key)) collection.Remove(key);
    }
    void InitializeTheme()
    {
        // The pool is built once; later calls do nothing.
        if (pool == null)
        {
            // Created inactive so that OPool's Awake waits until the objects array is filled and
            // the object is activated at the end.
            GameObject tmpPool = new GameObject();
            tmpPool.SetActive(false);
            tmpPool.name = key + "Pool";
            tmpPool.transform.SetParent(transform);
            tmpPool.transform.localPosition = Vector3.zero;
            tmpPool.AddComponent<OPool>();
            pool = tmpPool.GetComponent<OPool>();
            pool.key = tmpPool.name;
            // One entry per card, plus a last entry for the row animation.
            pool.objects = new OPool.ObjectDetails[cards.Count + 1];
            for (int i = 0; i < cards.Count; i++)
            {
                pool.objects[i] = new OPool.ObjectDetails();
                pool.objects[i].prefab = cards[i].transform;
            }
            pool.objects[cards.Count] = new OPool.ObjectDetails();
            pool.objects[cards.Count].prefab = rowAnimation;
            tmpPool.SetActive(true);
        }
    }

    //helper functions
    public List<SlotCard> GetRandomCards(bool check)
    {
        List<SlotCard> tmpCardList = new List<SlotCard>();
        // With check, each grid cell takes the card at index slotArray[i] - 1, so a value of 3
        // spawns cards[2], and serialCount records the cell index.
        if (check)
        {
            for (int i = 0; i < gridSize.x * gridSize.y; i++)
            {
                tmpCardList.Add(pool.Spawn(cards[handlerVariable.slotArray[i] - 1].key).GetComponent<SlotCard>());
                tmpCardList[i].serialCount = i;
            }
        }
        else
        {
            // Without check, each cell picks any card, special ones included; the upper bound of
            // Random.Range is exclusive.
            for (int i = 0; i < gridSize.x * gridSize.y; i++)
            {
                tmpCardList.Add(pool.Spawn(cards[Random.Range(0, cards.Count)].key).GetComponent<SlotCard>());
            }
        }
        return tmpCardList;
    }

    /// <summary>
    /// Searches linearly by id; an unknown id is logged with this object as context and falls back
    /// to the first card.
    /// </summary>
    public Transform GetCard(int id)
    {
        for (int i = 0; i < cards.Count; i++)
        {
            if (cards[i].id == id)
            {
                return pool.Spawn(cards[i].gameObject.name);
            }
        }
        Debug.Log("Theme: " + key + " :: Card with id " + id + " not found", gameObject);
        return pool.Spawn(cards[0].gameObject.name);
    }

    /// <summary>
    /// Spawns by the object's name, which must match a pool prefab's name.
    /// </summary>
    public Transform GetCard(SlotCard card)
    {
        return pool.Spawn(card.gameObject.name);
    }

    public Transform GetColumnAnimation()
    {
        return pool.Spawn(rowAnimation.gameObject.name);
    }
    public Transform GetJackPotColumnANimation()
    {
        return pool.Spawn(jackPotRowAnim.gameObject.name);
    }
}
