/*
 * Central singleton holding the app type, game state, game type, score and speed settings. Setting
 * gameState starts a coroutine that stores the state and resets the score on entering play. That
 * coroutine then sends StateChanged to the managers, the score screen and every belt, belt block
 * and Zaag. In the free app, only the original type accepts state changes: choosing another type
 * opens a store page, and the next state request only switches the type back. CatSaved counts a
 * save and applies the current type's speed rule.
 */
using UnityEngine;
using System.Collections;
using JalleMex;

public class GameManager : Singleton<GameManager>
{
    public enum AppType
    {
        PAID, FREE
    }
    public AppType appType = AppType.FREE;

    public enum GameState
    {
        NONE,
        DELAYING,
        MAINMENU,
        PLAYING,
        GAMEOVER,
        SHARING
    }

    public enum GameType
    {
        ORIGINAL,
        ARCADE,
        BROKEN
    }

    private GameState _currentState;
    public GameState gameState
    {
        get { return _currentState; }
        set
        {
            if (appType == AppType.PAID)
            {
                SetState(value);
            }
            else
            {
                // With a non-original type, the requested state is dropped and the type falls back
                // to ORIGINAL, so a second request is needed to change state.
                switch (_currentGameType)
                {
                    case GameType.ORIGINAL:
                        SetState(value);
                        break;
                    case GameType.ARCADE:
                    case GameType.BROKEN:
                        _currentGameType = GameType.ORIGINAL;
                        break;
                };
            }
        }
    }
    private void SetState(GameState newState)
    {
        StartCoroutine(ChangeState(newState));
    }

    IEnumerator ChangeState(GameState newState)
    {
        // The state is stored before any message goes out, so every receiver reads the new value
        // from gameState.
        _currentState = newState;
        if (newState == GameState.PLAYING)
        {
            _score = 0;
            _maxSpeedShown = false;
        }
        int i = 0;

        BeltObjectManager.Instance.SendMessage("StateChanged");

        Factory.Instance.SendMessage("StateChanged");

        MainMenu.Instance.SendMessage("StateChanged");

        GameOverMenu.Instance.SendMessage("StateChanged");

        // FindObjectOfType returns null when no ScoreScreen exists, and in that case the next call
        // throws.
        ScoreScreen score = GameObject.FindObjectOfType<ScoreScreen>();
        score.SendMessage("StateChanged");

        // FindObjectsOfType returns only active objects, so inactive belts, blocks and Zaag
        // objects get no notification.
        Belt[] belts = GameObject.FindObjectsOfType<Belt>();
        for (i = 0; i < belts.Length; i++)
        {
            belts[i].SendMessage("StateChanged");
        }

        BeltBlock[] beltblocks = GameObject.FindObjectsOfType<BeltBlock>();
        for (i = 0; i < beltblocks.Length; i++)
        {
            beltblocks[i].SendMessage("StateChanged");
        }

        Zaag[] zagen = GameObject.FindObjectsOfType<Zaag>();
        for (i = 0; i < zagen.Length; i++)
        {
            zagen[i].SendMessage("StateChanged");
        }

        yield return new WaitForSeconds(.1f);
    }

    private GameType _currentGameType;
    public GameType gameType
    {
        get { return _currentGameType; }
        set
        {
            if (appType == AppType.PAID)
            {
                SetGameType(value);
            }
            else
            {
                switch (value)
                {
                    case GameType.ORIGINAL:
                        SetGameType(value);
                        break;
                    case GameType.ARCADE:
                    case GameType.BROKEN:
                        _currentGameType = value;
                        Application.OpenURL("https://play.google.com/store/apps/details?id=nl.jallemex.CatReady");
                        break;
                };
            }
        }
    }

    public float BeltStartSpeed = 1.4f;

    public float SpeedIncOriginal = .2f;
    public float SpeedIncArcade = .015f;

    public float BeltMaxSpeed = 3.0f;
    /// <summary>
    /// Speed step per save for the current type; with the default values it is 0.2 in ORIGINAL,
    /// 0.015 in ARCADE and 0 in BROKEN.
    /// </summary>
    public float SpeedIncrement
    {
        get
        {
            float inc = 0;
            switch (gameType)
            {
                case GameType.ORIGINAL:
                    inc = SpeedIncOriginal;
                    break;
                case GameType.ARCADE:
                    inc = SpeedIncArcade;
                    break;
                case GameType.BROKEN:
                    inc = 0;
                    break;
            }
            return inc;
        }
    }

    private bool _maxSpeedShown = false;

    private int _score = 0;
    public int Score
    {
        get
        {
            return _score;
        }
    }

    private void SetGameType(GameType newType)
    {
        _currentGameType = newType;
    }

    void Start()
    {
        StartCoroutine(InitGame());
    }

    IEnumerator InitGame()
    {
        // Half a second after start, the menu state is entered through SetState, which bypasses
        // the free-app checks in the gameState setter.
        yield return new WaitForSeconds(.5f);
        SetState(GameState.MAINMENU);
    }

    public void CatSaved(BeltBlock target)
    {
        _score++;

        switch (gameType)
        {
            case GameType.ORIGINAL:
                // ORIGINAL speeds up both side belts on every fifteenth save (15, 30, 45 and so
                // on). ARCADE speeds up only the saved block's belt, and BROKEN picks new random
                // speeds for both.
                if (_score % 15 == 0)
                {
                    Factory.Instance.IncreaseSpeed();
                }
                break;
            case GameType.ARCADE:
                target.belt.IncreaseSpeed();
                break;
            case GameType.BROKEN:
                Factory.Instance.RandomizeSpeed();
                break;
        }
    }

    public void ShowMaxSpeed()
    {
        // The max-speed notice appears at most once per game, because _maxSpeedShown is reset only
        // when play starts.
        if (!_maxSpeedShown)
        {
            MaxSpeed.Instance.Show();
            _maxSpeedShown = true;
        }
    }

    public void ShowSpeedUp()
    {
        // The speed-up notice is skipped while one is already showing.
        if (!SpeedUp.Instance.Showing)
        {
            SpeedUp.Instance.Show();
        }
    }
}
