/*
 * Runs the game's screens on one canvas. It finds every panel by child name once and routes each
 * Button under it to a single dispatcher keyed on the button's name. It also listens on the event
 * bus for ad, reward, prompt and game-over messages. Panels are shown or hidden by toggling
 * GameObjects, while real state changes go to the game, level, ball, ad, analytics and save
 * singletons. Skin cells are built from the "Ball" table and redrawn from SaveData's per-ball
 * dictionaries. Timed game-over steps run as DOTween sequences, which the reset methods later
 * rewind or clear globally.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using System;

// 处理UI
public class UIHandler : MonoBehaviour
{
    /// <summary>
    /// Keyed by ballId and filled once per table row in InstanceBallItem. A repeated ID in the
    /// table would make Dictionary.Add throw.
    /// </summary>
    Dictionary<int, BallAttributes> ballAttributesDic;
    /// <summary>
    /// Rows are read elsewhere by ballId - 1, so row order must follow the IDs starting at 1. For
    /// example, ballId 3 reads row index 2.
    /// </summary>
    List<Dictionary<string, string>> ballTableData;     //  通过path路径读取的数据
    UnityEngine.Transform startUI;

    Transform score;
    Transform audioOn;
    Transform audioOff;
    Transform vibrationOn;
    Transform vibrationOff;
    Transform leaderboard;
    Transform levelProgress;
    Transform removeAdvertising;
    Transform recoverAdvertising;
    Transform pause;
    Transform pausePanel;
    Transform gameVictoryPanel;
    Transform gameVictory;
    Transform gameVictorySkinHint;
    Button nextLevel;
    Transform loadingRemoveAds;
    Transform prompt;
    Transform ballSkin;
    Transform skinDescription;
    Transform skinBG;
    Transform skinContent;
    Transform gameOver;
    Transform _continue;
    Image continueTime;
    Text noThanksText;
    Text slogan;
    Text viceSlogan;
    Transform settlement;
    Text currentScore;
    Text highestScore;
    Transform ballSkinHint;
    /// <summary>
    /// Only the first Awake assigns this. A later UIHandler keeps running but does not replace it.
    /// </summary>
    public static UIHandler instance = null;
    Transform evaluate;
    Transform starArray;
    Button submit;
    Text submitText;
    Transform ballShoot;
    /// <summary>
    /// Set when a skin cell is clicked, so the description panel's "Use" button knows which ball to
    /// equip.
    /// </summary>
    BallAttributes currentBallAttributes;
    Image backGround;

    /// <summary>
    /// When true, the next Setting call shows the skin/leaderboard group. When false, it shows the
    /// audio/vibration group.
    /// </summary>
    bool isOpenSetting;

    /// <summary>
    /// While true, Update spins the loading icon every frame.
    /// </summary>
    bool isRotate;

    /// <summary>
    /// Zero-based index of the clicked star, or -1 if it was not found. Clicking the third star
    /// stores 2, and Submit compares against this.
    /// </summary>
    int currentStarLevel;


    /// <summary>
    /// Keeps the first instance only. A second component is not destroyed.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    /// <summary>
    /// Order matters here. The table must be read before skin cells are built, and Init must cache
    /// the transforms before anything touches them. The skin cells must exist before
    /// ButtonAddListener scans for buttons, so buttons on them get wired too.
    /// </summary>
    void OnEnable()
    {
        ballTableData = GameData.getRecords("Ball");
        ballAttributesDic = new Dictionary<int, BallAttributes>();
        Init();
        RegisterEvent();
        InstanceBallItem();
        MainUiInit();
        BallShootAddListener();
        RemoveAdsEnableFalse();
        ButtonAddListener(transform);
    }

    /// <summary>
    /// Runs after every Awake/OnEnable, so LevelManager.instance is available for the background
    /// lookup.
    /// </summary>
    void Start()
    {
        ChangeBackGround();
    }

    // 游戏初始化
    void Init()
    {
        //游戏背景
        backGround = GameObject.Find("Canvas/GameBG").GetComponent<Image>();

        // 常驻
        score = transform.Find("Score");
        levelProgress = transform.Find("LevelProgress");
        // 初始UI
        ballShoot = transform.Find("BallShoot");
        // Transform.Find returns null for a missing or renamed child, and the next use of that
        // field then throws. The names must match the hierarchy exactly.
        startUI = transform.Find("StartUI");
        ballSkin = startUI.Find("BallSkin");
        audioOn = startUI.Find("AudioOn");
        audioOff = startUI.Find("AudioOff");
        vibrationOn = startUI.Find("VibrationOn");
        vibrationOff = startUI.Find("VibrationOff");
        leaderboard = startUI.Find("Leaderboard");
        removeAdvertising = startUI.Find("RemoveAdvertising");
        recoverAdvertising = startUI.Find("RecoverAdvertising");
        //// 游戏结束Ui 
        gameVictoryPanel = transform.Find("GameVictoryPanel");
        gameVictory = gameVictoryPanel.Find("GameVictory");
        // Multi-level paths are resolved relative to gameVictoryPanel.
        gameVictorySkinHint = gameVictoryPanel.Find("GameVictory/BallSkin/Hint");
        nextLevel = gameVictory.Find("NextLevel").GetComponent<Button>();
        pause = transform.Find("Pause");
        pausePanel = transform.Find("PausePanel");
        gameOver = transform.Find("GameOver");
        _continue = gameOver.Find("Continue");
        // The radial fill on this image is the continue countdown that WhetherContinue animates.
        continueTime = gameOver.Find("Continue/Time").GetComponent<Image>();
        noThanksText = gameOver.Find("NoThanks/NoThanksText").GetComponent<Text>();
        slogan = gameOver.Find("Slogan").GetComponent<Text>();
        viceSlogan = gameOver.Find("ViceSlogan").GetComponent<Text>();
        // The lookup string must match the scene object's name exactly as written.
        loadingRemoveAds = transform.Find("LoadingRemoveAbs");

        prompt = transform.Find("Prompt");


        skinBG = transform.Find("SkinBG");
        // InstanceBallItem parents each skin cell under this Content object.
        skinContent = skinBG.Find("BallArray/Viewport/Content");
        skinDescription = transform.Find("SkinDescription");

        settlement = transform.Find("Settlement");
        ballSkinHint = settlement.Find("BallSkin/Hint");
        currentScore = settlement.Find("CurrentScore").GetComponent<Text>();
        highestScore = settlement.Find("HighestScore").GetComponent<Text>();

        evaluate = transform.Find("Evaluate");
        starArray = evaluate.Find("StarArray");
        submit = evaluate.Find("Submit").GetComponent<Button>();
        submitText = submit.transform.Find("Text").GetComponent<Text>();
    }

    // 初始游戏
    public void MainUiInit()
    {
        // The player is kept invincible while the start screen is up.
        GameManager.instance.IsInvincible = true;
        // Forcing this true makes the following Setting call always open the main button group.
        isOpenSetting = true;
        Setting();
        startUI.gameObject.SetActive(true);
        // Refreshes the skin cells and the red "new skin" hints every time the start screen opens.
        WhetherNewBallUnlock();
    }

    // 判断是否已购买无广告
    void RemoveAdsEnableFalse(params object[] objects)
    {
        // Checks for a null player first because this can run from an event before save data
        // exists.
        if (SaveData._instance.player != null && SaveData._instance.player.IsBuyRemoveAds)
        {
            removeAdvertising.gameObject.SetActive(false);
            // Once the remove-ads button is hidden, the skin button moves to x = 0 and the
            // leaderboard to x = 162, both at the skin button's height, to close the gap.
            ballSkin.localPosition = new Vector3(0, ballSkin.localPosition.y);
            leaderboard.localPosition = new Vector3(162, ballSkin.localPosition.y);
        }
    }

    // 开始游戏
    public void CloseUI()
    {
        startUI.gameObject.SetActive(false);
        pause.gameObject.SetActive(true);
    }

    #region 初始游戏界面

    // 初始界面
    public void ResetUI()
    {
        // Clears the fill before redrawing so a new level starts visually empty.
        levelProgress.GetChild(0).GetComponent<Image>().fillAmount = 0;
        ShowCurrentProgressOrLevelNumber(GameManager.instance.DestroyObstaclesNumber, LevelManager.instance.VictoryConditions);
    }

    // 更改关卡进度
    public void ShowCurrentProgressOrLevelNumber(int currentDestroyObstaclesNumber, int destroyObstaclesAllNumber)
    {
        score.GetComponent<Text>().text = "Score:" + GameManager.instance.Score;
        // Fill fraction is current / total. For example, 6 destroyed of 20 gives 0.3.
        float progress = 1.0f / destroyObstaclesAllNumber * currentDestroyObstaclesNumber;
        levelProgress.GetChild(0).GetComponent<Image>().fillAmount = progress;
        // Child 0 is the fill, child 2 the level number and child 3 the count. Child 1 is not
        // touched.
        levelProgress.GetChild(2).GetComponent<Text>().text = GameManager.instance.Level.ToString();
        // A rich-text color tag tints only the current count. For example, 6 of 20 shows as "6/20"
        // with the 6 colored.
        levelProgress.GetChild(3).GetComponent<Text>().text = "<color=#c6ff00>" + currentDestroyObstaclesNumber + "</color>/" + destroyObstaclesAllNumber;
    }
    #endregion

    #region 游戏结束
    // 游戏结束
    public void GameVictory()
    {
        // Shows or updates child 0 of the victory panel, the ad-gated button, before the panel
        // opens.
        UpdateAdsButtonDisplay(gameVictory.GetChild(0));
        pause.gameObject.SetActive(false);
        IsNextLevelInteractable(false);
        BallManager.instance.CloseBallPosition();
        UpdateScore();
        IsOpenGameVictory(true);
        // The rating prompt is considered only if the player has not rated and no cooldown is
        // running. ShowEvaluatePanel then filters by level. In every other case the victory
        // animation plays at once.
        if (!SaveData._instance.player.IsEvaluate && !FacebookEvent.instance.EvaluateCd)
        {
            ShowEvaluatePanel();
        }
        else
        {
            GameAnimation.GameVictoryAnimation(gameVictoryPanel);
        }
    }

    // 是否可以交互
    public void IsNextLevelInteractable(bool trueOrFalse)
    {
        nextLevel.interactable = trueOrFalse;
    }

    // 更新结算数值
    void UpdateScore()
    {
        gameVictory.GetChild(1).GetComponent<Text>().text = GameManager.instance.Score.ToString();
        gameVictory.GetChild(2).GetComponent<Text>().text = "Highest Score:" + GameManager.instance.WhetherHighScore();

        settlement.GetChild(2).GetComponent<Text>().text = GameManager.instance.Score.ToString();
        settlement.GetChild(3).GetComponent<Text>().text = "Highest Score:" + GameManager.instance.WhetherHighScore();

        score.GetComponent<Text>().text = "Score:" + GameManager.instance.Score;
    }

    // 开启游戏结束界面
    public void IsOpenGameVictory(bool trueOrFalse)
    {
        gameVictoryPanel.gameObject.SetActive(trueOrFalse);
    }

    void ShowEvaluatePanel()
    {
        // Passes on odd levels: 1, 3, 5 give remainder 0, while level 2 gives 1 and goes straight
        // to the animation.
        if ((GameManager.instance.Level - 1) % 2 == 0)
        {
            evaluate.gameObject.SetActive(true);
            // Submit stays disabled and grey until StarShow enables it and turns it green.
            submit.interactable = false;
            submitText.color = Universal.ChangeColor(102, 106, 115, 255);
        }
        else
        {
            GameAnimation.GameVictoryAnimation(gameVictoryPanel);
        }
    }
    #endregion

    #region 游戏失败
    // 游戏失败
    public void GameOver(params object[] objects)
    {
        // The slogan text is set before either the continue panel or the settlement panel can
        // appear.
        SloganDisplay();
        // 关闭暂停按钮
        pause.gameObject.SetActive(false);
        GameManager.instance.Pause();

        // && binds tighter than ||, so this means offline, or (no video ready and no ad-free
        // purchase). A player who bought ad removal and is online is always offered a continue.
        if (Application.internetReachability == NetworkReachability.NotReachable
            || !AdsManager.instance.IsVideoReady() && !SaveData._instance.player.IsBuyRemoveAds)
        {
            // Without a continue option, the settlement panel opens after 0.3 s. The return skips
            // the continue path.
            DOTween.Sequence().AppendInterval(0.3f).AppendCallback(() =>
            {
                // 显示结算界面
                ShowSettlementPanel();
            });
            return;
        }

        // The continue panel opens after 0.5 s and starts its 5-second countdown.
        DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
        {
            // facebook
            FacebookEvent.instance.Interface(FacebookEventConfig.GAMECONTINUE);
            // Child 1 of the Continue button is its ad/no-ad variant group, passed to
            // UpdateAdsButtonDisplay.
            UpdateAdsButtonDisplay(_continue.GetChild(1));
            // 开始5秒倒计时
            gameOver.gameObject.SetActive(true);
            WhetherContinue();
        });


    }

    // 是否继续挑战界面
    void WhetherContinue()
    {
        // Both tweens start together and run linearly for 5 s. The fill drains from 1 to 0, and
        // the No Thanks text fades from alpha 0 to opaque white. These start values are the ones
        // GameOverPanelReset sets. After the 5 s interval the continue button is hidden and the
        // settlement panel opens. Continuing or pressing No Thanks earlier reaches
        // GameOverPanelReset, whose DOTween.Clear kills this sequence before the timeout fires.
        // OpenLoadingAds pauses it while an ad loads.
        DOTween.Sequence().AppendCallback(() =>
        {
            // 进度条UI
            continueTime.DOFillAmount(0, 5).SetEase(Ease.Linear);
            // 颜色变化
            noThanksText.DOColor(new Color(1, 1, 1, 1), 5).SetEase(Ease.Linear);
        }).AppendInterval(5).AppendCallback(() =>
        {
            _continue.gameObject.SetActive(false);
            // 结算界面
            ShowSettlementPanel();
            FacebookEvent.instance.Interface(FacebookEventConfig.TIMEOVER);
        });

    }

    void SloganDisplay()
    {
        // For example, 20 required and 17 destroyed gives 3 left, which shows "Only 3 bricks
        // left". Five or more left falls back to the generic text.
        int bricksLeft = LevelManager.instance.VictoryConditions - GameManager.instance.DestroyObstaclesNumber;
        if (bricksLeft < 5)
        {
            slogan.text = string.Format("Only {0} bricks left！", bricksLeft);
            viceSlogan.text = "Click to Continue？";
        }
        else
        {
            slogan.text = "80% Plays";
            viceSlogan.text = "Chose continue and passed!!!";
        }
    }

    #endregion

    #region 游戏按钮

    // 为所有按钮添加监听时间
    void ButtonAddListener(Transform parent)
    {
        // The true argument includes inactive children, so buttons on hidden panels and skin cells
        // are wired as well.
        Button[] buttons = parent.GetComponentsInChildren<Button>(true);

        for (int i = 0; i < buttons.Length; i++)
        {
            // Copied into a loop-local variable so each closure captures its own button instead of
            // the shared loop index.
            Button button = buttons[i];
            //添加监听事件
            buttons[i].onClick.AddListener(
                delegate ()
                {
                    OnClick(button.transform);
                }
            );
        }
    }

    // 实现点击事件
    void OnClick(Transform item)
    {
        // Dispatch is by GameObject name. Renaming a button in the scene silently disconnects it,
        // buttons sharing a name share behaviour, and names with no case do nothing.
        switch (item.name)//得到按钮上的标签
        {
            // 初始界面
            case "Setting":
                Setting();
                break;
            case "BallSkin":
                BallSkin();
                break;
            // 移除广告
            case "RemoveAdvertising":
                RemoveAdvertising();
                break;
            case "AudioOn":
                AudioOn();
                break;
            case "AudioOff":
                AudioOff();
                break;
            case "VibrationOn":
                VibrationOn();
                break;
            case "VibrationOff":
                VibrationOff();
                break;
            case "NoThanks":
                ShowSettlementPanel();
                FacebookEvent.instance.ClickNoThanks();
                GameAnalyticsEvent.instance.ClickNoThanksEvent();
                break;
            // Matched against the scene object's name exactly as spelled.
            case "CuntiuneBtn":
                ContinueBtn();
                break;
            // 皮肤界面
            case "Exit":
                Exit(skinBG);
                break;
            // Every instantiated skin cell was renamed "BallSkinItem", so all cells land here and
            // pass their own BallAttributes.
            case "BallSkinItem":
                SkinDescriptionInit(item.GetComponent<BallAttributes>());
                break;
            case "Use":
                Use(currentBallAttributes);
                break;
            case "Close":
                Exit(skinDescription);
                break;
            case "Determine":
                CloseMessageUnderframe();
                break;
            case "RecoverAdvertising":
                Purchaser.instance.BuyNonConsumable();
                break;
            case "Restart":
                ReStart();
                break;
            case "Leaderboard":
                GooglePlayHelper.instance.ShowLeaderboard();
                break;
            // 结算界面按钮
            case "HomePage":
                ReturnHomePage();
                break;
            case "Star":
                StarShow(item);
                break;
            case "NotNow":
                NotNow();
                break;
            case "Submit":
                Submit();
                break;

            // 暂停界面
            case "Play":
                Play();
                break;

            // 游戏界面
            case "Pause":
                Pause();
                break;

            case "NextLevel":
                NextLevel();
                break;

            case "DoubleScore":
                DoubleScore(item);
                break;
        }
    }

    // 实现点击设置按钮
    void Setting()
    {

        // isOpenSetting toggles between two button groups: skin/leaderboard/remove-ads, or
        // audio/vibration/restore. MainUiInit sets it true before calling this, so the main screen
        // always starts on the skin group.
        if (isOpenSetting)
        {
            ballSkin.gameObject.SetActive(true);
            leaderboard.gameObject.SetActive(true);
            // 判断是否购买广告按钮
            if (!SaveData._instance.player.IsBuyRemoveAds)
            {
                removeAdvertising.gameObject.SetActive(true);
            }
            audioOff.gameObject.SetActive(false);
            audioOn.gameObject.SetActive(false);
            vibrationOn.gameObject.SetActive(false);
            vibrationOff.gameObject.SetActive(false);
            recoverAdvertising.gameObject.SetActive(false);
            isOpenSetting = false;
        }
        else
        {
            ballSkin.gameObject.SetActive(false);
            removeAdvertising.gameObject.SetActive(false);
            leaderboard.gameObject.SetActive(false);
            // Offers the restore-purchase button only when the platform is neither Android nor the
            // Windows editor and ad removal has not been bought.
            if (Application.platform != RuntimePlatform.Android
                && !SaveData._instance.player.IsBuyRemoveAds
                && Application.platform != RuntimePlatform.WindowsEditor)
            {
                recoverAdvertising.gameObject.SetActive(true);
            }
            // 判断声音按钮
            if (!SaveData._instance.player.IsAudio)
            {
                audioOn.gameObject.SetActive(false);
                audioOff.gameObject.SetActive(true);
            }
            else
            {
                audioOn.gameObject.SetActive(true);
                audioOff.gameObject.SetActive(false);
            }

            // 判断是否开启震动
            if (SaveData._instance.player.IsVibration)
            {
                vibrationOn.gameObject.SetActive(true);
                vibrationOff.gameObject.SetActive(false);
            }
            else
            {
                vibrationOn.gameObject.SetActive(false);
                vibrationOff.gameObject.SetActive(true);
            }
            isOpenSetting = true;
        }
    }

    // 实现点击小球按钮
    void BallSkin()
    {
        skinBG.gameObject.SetActive(true);
        WhetherNewBallUnlock();
        FacebookEvent.instance.ShopButton();
        FacebookEvent.instance.Interface(FacebookEventConfig.GAMESHOP);
        GameAnalyticsEvent.instance.ShopButtonEvent();
    }

    // 实现点击移除广告按钮
    void RemoveAdvertising()
    {
        Purchaser.instance.BuyNonConsumable();
        FacebookEvent.instance.NoAds();
        GameAnalyticsEvent.instance.NoAdsEvent();
    }

    // 声音按钮
    void AudioOn()
    {
        // Clicking the "on" button turns sound off, swaps the buttons, and writes the flag to the
        // save.
        audioOff.gameObject.SetActive(true);
        audioOn.gameObject.SetActive(false);
        SoundManager.instance.SourceOnOrOff(false);
        SaveData._instance.player.IsAudio = false;
        SaveData._instance._SetData();

    }
    void AudioOff()
    {
        audioOff.gameObject.SetActive(false);
        audioOn.gameObject.SetActive(true);
        SoundManager.instance.SourceOnOrOff(true);
        SaveData._instance.player.IsAudio = true;
        SaveData._instance._SetData();
    }

    // 震动按钮
    void VibrationOn()
    {
        // Only the saved flag changes here. Any vibration elsewhere has to read IsVibration.
        vibrationOff.gameObject.SetActive(true);
        vibrationOn.gameObject.SetActive(false);
        // 修改存档数据
        SaveData._instance.player.IsVibration = false;
        SaveData._instance._SetData();
    }

    void VibrationOff()
    {
        vibrationOff.gameObject.SetActive(false);
        vibrationOn.gameObject.SetActive(true);
        SaveData._instance.player.IsVibration = true;
        SaveData._instance._SetData();
    }

    // 是否继续挑战
    void ContinueBtn()
    {
        FacebookEvent.instance.ContinueButton();
        GameAnalyticsEvent.instance.ContinueEvent();
        // With ad removal bought, the reward runs immediately. Otherwise ContinueBtnAward is
        // handed to ShowVideo as its completion callback.
        if (!SaveData._instance.player.IsBuyRemoveAds)
        {
            AdsManager.instance.ShowVideo(ContinueBtnAward);
        }
        else
        {
            ContinueBtnAward();
        }
    }

    void ContinueBtnAward()
    {
        // 取消积攒效果
        EffectsManager.instance.DirtyMarkEffects(false, Vector3.zero);
        // Counts this continue toward skins that unlock by continuing.
        SkinAchievement.GetInstance().SendMsg(SkinUnlockType.CONTINUE);
        GameManager.instance.Play();
        // Resumes play, then resets the game-over panel, which also kills the running countdown
        // sequence.
        GameOverPanelReset();
        pause.gameObject.SetActive(true);
        // The player is made invincible again and the flicker coroutine runs on this component.
        GameManager.instance.IsInvincible = true;
        StartCoroutine(GameAnimation.ResurrectionFlicker());
    }


    // 结算界面
    void ShowSettlementPanel()
    {
        // Reached from the countdown timeout, the No Thanks button and the offline or no-video
        // path.
        FacebookEvent.instance.Interface(FacebookEventConfig.GAMEOVER);
        AdsManager.instance.AddSkippedTimes();
        gameOver.gameObject.SetActive(false);
        currentScore.text = GameManager.instance.Score.ToString();
        highestScore.text = "Highest Score:" + GameManager.instance.WhetherHighScore();
        WhetherNewBallUnlock();
        // Kills the countdown tweens so its timeout cannot reopen this panel.
        GameOverPanelReset();
        UpdateAdsButtonDisplay(settlement.GetChild(0));
        BallManager.instance.CloseBallPosition();
        settlement.gameObject.SetActive(true);
    }

    // 结算界面按钮

    // 重新开始
    void ReturnHomePage()
    {
        // Re-shows the start screen first, then ends the run and closes both result panels.
        MainUiInit();
        // 取消积攒效果
        EffectsManager.instance.DirtyMarkEffects(false, Vector3.zero);
        GameManager.instance.GameOver();
        FacebookEvent.instance.Interface(FacebookEventConfig.CLICKRESTART);
        GameAnalyticsEvent.instance.ClickRestartEvent();
        settlement.gameObject.SetActive(false);
        gameVictoryPanel.gameObject.SetActive(false);
        // Rewinds the victory panel so its entry animation can play again next time.
        GameVictoryPanelRestore();
    }

    /// <summary>
    /// Unlike ReturnHomePage, this stays on the game screen and shows the pause button again.
    /// </summary>
    void ReStart()
    {
        // 取消积攒效果
        EffectsManager.instance.DirtyMarkEffects(false, Vector3.zero);
        GameManager.instance.GameOver();
        settlement.gameObject.SetActive(false);
        pause.gameObject.SetActive(true);
        FacebookEvent.instance.ClickRestart();
    }


    // 退出
    void Exit(Transform item)
    {
        FacebookEvent.instance.Interface(FacebookEventConfig.CLICKRESTART);
        GameAnalyticsEvent.instance.ClickRestartEvent();
        item.gameObject.SetActive(false);
        WhetherNewBallUnlock();
    }

    // 使用
    void Use(BallAttributes ballitem)
    {
        // The table row is found at ballId - 1, which matches the order InstanceBallItem relies
        // on.
        Dictionary<string, string> data = ballTableData[ballitem.ballId - 1];
        // Flags are stored as the strings "False" and "True". The old ball is cleared before the
        // new one is set, so only one ball is marked equipped.
        SaveData._instance.player.BallSkin[SaveData._instance.player.CurrentUseBall]["whetherPickOn"] = false.ToString();
        SaveData._instance.player.BallSkin[ballitem.ballId]["whetherPickOn"] = true.ToString();
        SaveData._instance.player.CurrentUseBall = ballitem.ballId;
        skinDescription.gameObject.SetActive(false);
        BallManager.instance.ChangeBallSprites(data["Image"]);
        EffectsManager.instance.ChangeTrail(ballitem.ballId);
        SoundManager.instance.MainSourcePlay("USE");
        FacebookEvent.instance.SkinUse(ballitem.ballId.ToString());
        GameAnalyticsEvent.instance.SkinUseEvent();
        // Redraws every cell from the updated flags and writes the save.
        UpdateBallAttributesDic();
    }

    /// <summary>
    /// Adds a BallInput component to the shoot area at runtime.
    /// </summary>
    void BallShootAddListener()
    {
        ballShoot.gameObject.AddComponent<BallInput>();
    }

    // 评价面板
    void NotNow()
    {
        // Starts the rating cooldown coroutine on this component, then closes the panel and plays
        // the victory animation.
        StartCoroutine(FacebookEvent.instance.EvaluateCdTimer());
        evaluate.gameObject.SetActive(false);
        GameAnimation.GameVictoryAnimation(gameVictoryPanel);
        ResetStarDisplay();
    }

    void Submit()
    {
        // Indexes 0 to 3 are the first four stars, so clicking the third star (2) sends mail. If
        // mail throws, the rated flag is saved and the method returns.
        if (currentStarLevel <= 3)
        {
            try
            {
                Universal.SendMail();
            }
            catch (Exception)
            {
                SubmitExceptionCallback();
                return;
            }
        }

        else if (currentStarLevel >= 4 && Application.platform == RuntimePlatform.Android)
        {
            try
            {
                Universal.OpenAppMarket("ballhit.hit.smash");
            }
            catch (Exception)
            {
                // Falls back to the web store page if the native market call throws.
                Application.OpenURL("https://play.google.com/store/apps/details?id=ballhit.hit.smash");
            }
        }
        // Runs on every path but a failed mail, which has run it already, so any submit marks the
        // player as having rated and never shows the panel again.
        SubmitExceptionCallback();
    }

    /// <summary>
    /// Marks the player as rated, saves, and closes the panel through NotNow, which also starts the
    /// cooldown and the victory animation.
    /// </summary>
    void SubmitExceptionCallback()
    {
        SaveData._instance.player.IsEvaluate = true;
        SaveData._instance._SetData();
        NotNow();
    }


    // 重置星星面板
    void ResetStarDisplay()
    {
        for (int i = 0; i < starArray.childCount; i++)
        {
            // Every star is set back to the empty sprite.
            starArray.GetChild(i).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Star1");
        };
    }

    // 星星展示
    void StarShow(Transform currentStar)
    {
        // Stays -1 if the clicked star is not a child of starArray, and then no star fills.
        currentStarLevel = -1;
        for (int i = 0; i < starArray.childCount; i++)
        {
            if (starArray.GetChild(i) == currentStar)
            {
                currentStarLevel = i;
                break;
            }
        }
        // Fills stars up to and including the clicked one. Clicking index 2 fills stars 0, 1 and 2
        // and empties the rest.
        for (int i = 0; i < starArray.childCount; i++)
        {
            if (i <= currentStarLevel)
            {
                starArray.GetChild(i).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Star2");
                continue;
            }
            starArray.GetChild(i).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Star1");
        }
        submitText.color = Universal.ChangeColor(75, 177, 75, 255);
        submit.interactable = true;
    }

    // 暂停界面
    // 暂停
    void Pause()
    {
        GameManager.instance.Pause();
        pausePanel.gameObject.SetActive(true);
        // Each pause is counted in the ad manager.
        AdsManager.instance.AddPauseNumber();
    }

    // 继续游戏
    void Play()
    {
        GameManager.instance.Play();
        pausePanel.gameObject.SetActive(false);
    }


    // 游戏界面
    // 下一关
    void NextLevel()
    {
        // The victory panel is rewound before GameNext runs. ChangeBackGround runs last, after the
        // game has moved on.
        pause.gameObject.SetActive(true);
        IsOpenGameVictory(false);
        BallManager.instance.ShowBallPosition();
        GameVictoryPanelRestore();
        LevelManager.instance.ChangeCurrentModelColor();
        GameManager.instance.GameNext();
        ChangeBackGround();
    }

    void GameVictoryPanelRestore()
    {
        // Rewinds every tween, including delays, to its start. It then sets the panel's first
        // child to zero scale at the origin and makes gameVictory fully transparent, with a
        // duration of 0, ready for the next entry animation.
        DOTween.RewindAll(true);
        gameVictoryPanel.GetChild(0).localScale = Vector3.zero;
        gameVictoryPanel.GetChild(0).localPosition = Vector3.zero;
        GameAnimation.ChangeColor(gameVictory, new Color(1, 1, 1, 0), 0);
    }

    // 双倍积分
    void DoubleScore(Transform _doubleScore)
    {
        // The button is hidden once a video is ready or ads were bought, so the doubling is
        // claimed through this button once.
        if (AdsManager.instance.IsVideoReady() || SaveData._instance.player.IsBuyRemoveAds)
        {
            _doubleScore.gameObject.SetActive(false);
        }
        // Without an ad-free purchase, the award waits for ShowVideo's callback. With one, it runs
        // immediately.
        if (!SaveData._instance.player.IsBuyRemoveAds)
        {
            AdsManager.instance.ShowVideo(DoubleScoreAward);
        }
        else
        {
            DoubleScoreAward();
        }
    }

    void DoubleScoreAward()
    {
        // For example, 150 becomes 300. WhetherHighScore runs before the labels are redrawn so the
        // best score can take the doubled value.
        GameManager.instance.Score *= 2;
        GameManager.instance.WhetherHighScore();
        UpdateScore();
    }


    /// <summary>
    /// Shows the given button only when a video is ready or ads were bought, and never hides it.
    /// With ad removal bought, it swaps children 0 and 1 off and child 2 on. It also hides
    /// gameOver's child 2 whichever item is passed.
    /// </summary>
    void UpdateAdsButtonDisplay(Transform item)
    {
        if (AdsManager.instance.IsVideoReady() || SaveData._instance.player.IsBuyRemoveAds)
        {
            item.gameObject.SetActive(true);
        }

        if (SaveData._instance.player.IsBuyRemoveAds)
        {
            gameOver.GetChild(2).gameObject.SetActive(false);
            item.GetChild(0).gameObject.SetActive(false);
            item.GetChild(1).gameObject.SetActive(false);
            item.GetChild(2).gameObject.SetActive(true);
        }
    }

    // 游戏结束界面还原
    void GameOverPanelReset()
    {
        // Clear kills every active tween, not just the countdown. The fill is restored to 1 and
        // the text alpha to 0, which are the start values WhetherContinue animates from.
        DOTween.Clear();
        DOTween.RewindAll(true);
        continueTime.fillAmount = 1;
        noThanksText.DOColor(new Color(1, 1, 1, 0), 0);
        gameOver.gameObject.SetActive(false);
        _continue.gameObject.SetActive(true);
    }
    #endregion

    // 实例化皮肤对象
    void InstanceBallItem()
    {
        // Builds one cell per table row. Each cell is named for OnClick routing, filled from the
        // save or given defaults, indexed by ballId, and then drawn.
        for (int i = 0; i < ballTableData.Count; i++)
        {
            GameObject ballSkinItem = Instantiate(Resources.Load<GameObject>("Prefabs/BallSkin"), skinContent);
            ballSkinItem.name = "BallSkinItem";
            BallAttributes ballAttributes = ballSkinItem.AddComponent<BallAttributes>();
            GetSaveData(int.Parse(ballTableData[i]["ID"]), ballAttributes);
            ballAttributesDic.Add(ballAttributes.ballId, ballAttributes);
            SkinItemInit(ballSkinItem.transform);
        }
    }

    // 初始化小球皮肤栏
    void SkinItemInit(Transform item)
    {
        // Cell children are 0 for the icon, 1 for the equipped mark, 2 for the new mark and 3 for
        // the lock.
        BallAttributes ballattributes = item.GetComponent<BallAttributes>();
        Dictionary<string, string> data = ballTableData[ballattributes.ballId - 1];
        item.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/" + data["Image"]);

        // 是否解锁
        if (ballattributes.whetherUnlock)
        {
            // 是否装配
            if (ballattributes.whetherPickOn)
            {
                item.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                item.GetChild(1).gameObject.SetActive(false);
            }
            // 是否new
            if (ballattributes.New)
            {
                item.GetChild(2).gameObject.SetActive(true);
            }
            else
            {
                item.GetChild(2).gameObject.SetActive(false);
            }
            item.GetChild(3).gameObject.SetActive(false);
        }
        else
        {
            // A locked cell shows the lock and hides the equipped mark. Child 2 keeps its prefab
            // state.
            item.GetChild(1).gameObject.SetActive(false);
            item.GetChild(3).gameObject.SetActive(true);
        }
    }

    void SkinDescriptionInit(BallAttributes ballItem)
    {
        // Remembers the ball so the "Use" button acts on it.
        currentBallAttributes = ballItem;
        skinDescription.gameObject.SetActive(true);
        Dictionary<string, string> data = ballTableData[ballItem.ballId - 1];
        Dictionary<int, Dictionary<string, string>> playerData = SaveData._instance.player.BallSkin;

        // 名称
        skinDescription.GetChild(1).GetComponent<Text>().text =Localization.GetInstance().GetLocalizationLanguage( int.Parse(data["BallName"]));

        // 小球样本
        skinDescription.GetChild(3).GetComponent<Image>().sprite =
            Resources.Load<Sprite>("Sprites/" + data["Image"]);

        // Name and unlock text IDs come from the table as strings and are parsed before
        // localization.
        skinDescription.GetChild(5).GetComponent<Text>().text = Localization.GetInstance().GetLocalizationLanguage(int.Parse(data["UnlockDescription"]));

        // 解锁进度
        skinDescription.GetChild(7).GetComponent<Text>().text = playerData[ballItem.ballId]["UnlockProgress"] + "/" + data["UnlockNum"];

        if (ballItem.whetherUnlock)
        {
            skinDescription.GetChild(5).gameObject.SetActive(false);
            skinDescription.GetChild(6).gameObject.SetActive(true);
            skinDescription.GetChild(7).gameObject.SetActive(false);
            if (ballItem.New)
            {
                // Clears New only in memory. Closing the panel goes through WhetherNewBallUnlock,
                // which refreshes the dictionary and writes the save.
                SaveData._instance.player.BallSkin[ballItem.ballId]["New"] = false.ToString();
            }
            skinDescription.GetChild(4).GetComponent<Text>().text = Localization.GetInstance().GetLocalizationLanguage(26);
        }
        else
        {
            skinDescription.GetChild(5).gameObject.SetActive(true);
            skinDescription.GetChild(6).gameObject.SetActive(false);
            skinDescription.GetChild(7).gameObject.SetActive(true);
            skinDescription.GetChild(4).GetComponent<Text>().text = Localization.GetInstance().GetLocalizationLanguage(17);
        }
    }

    // 注册通知
    void RegisterEvent()
    {
        // The handlers registered here all take a params object[] argument.
        EventManager.Instance();
        EventManager.Instance().Register(EventName.AWARD, RemoveAdsReward);
        EventManager.Instance().Register(EventName.OPENLOADINGADS, OpenLoadingAds);
        EventManager.Instance().Register(EventName.CLOSELOADINGADS, CloseLoadingAds);
        EventManager.Instance().Register(EventName.OPENMESSAGEUNDERFRAME, OpenMessageUnderframe);
        EventManager.Instance().Register(EventName.RemoveAdsEnableFalse, RemoveAdsEnableFalse);
        EventManager.Instance().Register(EventName.GAMEOVER, GameOver);
    }

    // 移除广告奖励
    void RemoveAdsReward(params object[] objects)
    {
        // Counts the ad-free purchase toward skins that unlock that way, then refreshes the hints.
        SkinAchievement.GetInstance().SendMsg(SkinUnlockType.NOADS);
        WhetherNewBallUnlock();
    }

    // 开启广告
    void OpenLoadingAds(params object[] objects)
    {
        loadingRemoveAds.gameObject.SetActive(true);
        isRotate = true;
        // Pauses every tween, including the continue countdown, while the loading overlay is up.
        // CloseLoadingAds resumes them all.
        DOTween.PauseAll();
    }

    // 关闭广告
    void CloseLoadingAds(params object[] objects)
    {
        loadingRemoveAds.gameObject.SetActive(false);
        isRotate = false;
        DOTween.PlayAll();
    }

    // 打开提示栏
    void OpenMessageUnderframe(object[] objects)
    {
        // Expects a boxed int as the first argument. Any other type makes the cast throw.
        int ID = (int)objects[0];
        prompt.GetChild(2).GetComponent<Text>().text = Localization.GetInstance().GetLocalizationLanguage(ID);
        prompt.gameObject.SetActive(true);
    }
    // 关闭提示栏
    void CloseMessageUnderframe()
    {
        prompt.gameObject.SetActive(false);
    }


    // 皮肤是否有新增的小球
    void WhetherNewBallUnlock()
    {
        // Refreshes from the save first. It shows all three hints and logs analytics on the first
        // New ball found, otherwise it hides all three.
        UpdateBallAttributesDic();
        foreach (var item in ballAttributesDic.Values)
        {
            if (item.New)
            {
                ballSkin.GetChild(0).gameObject.SetActive(true);
                ballSkinHint.gameObject.SetActive(true);
                gameVictorySkinHint.gameObject.SetActive(true);
                FacebookEvent.instance.SkinRedButtonShow();
                GameAnalyticsEvent.instance.Skin_RedButton_Show_Event();
                return;
            }
        }
        ballSkin.GetChild(0).gameObject.SetActive(false);
        ballSkinHint.gameObject.SetActive(false);
        gameVictorySkinHint.gameObject.SetActive(false);
    }

    // 刷新皮肤面板
    void UpdateBallAttributesDic()
    {
        foreach (var item in ballAttributesDic.Keys)
        {
            // Copies the ball's saved fields into the component, then redraws that cell. The save
            // is written once after the loop.
            BallAttributes ball = ReflectUtil.Reflect(ballAttributesDic[item], SaveData._instance.player.BallSkin, ballAttributesDic[item].ballId);
            SkinItemInit(ball.transform);
        }
        SaveData._instance._SetData();
    }


    void GetSaveData(int id, BallAttributes _ballAttributes)
    {
        // A known ID is filled from its save entry. An unknown ID gets default values from Init,
        // which are stored under its ballId and saved immediately.
        if (SaveData._instance.player.BallSkin.ContainsKey(id))
        {
            _ballAttributes = ReflectUtil.Reflect(_ballAttributes, SaveData._instance.player.BallSkin, id);

        }
        else
        {
            _ballAttributes.Init(id.ToString());
            SaveData._instance.player.BallSkin.Add(_ballAttributes.ballId, ReflectUtil.ReadSaveData(_ballAttributes));
            SaveData._instance._SetData();
        }
    }

    // 改变背景
    public void ChangeBackGround()
    {
        // Loads the sprite named by the level manager from Resources/Background.
        backGround.sprite = Resources.Load<Sprite>("Background/"+LevelManager.instance.GetBackGround());
    }

    void Update()
    {
        if (isRotate)
        {
            // Turns 3 degrees per frame about -z, so the speed depends on frame rate: at 60 fps it
            // is 180 degrees a second.
            loadingRemoveAds.GetChild(0).Rotate(Vector3.back * 3);
        }
    }
}
