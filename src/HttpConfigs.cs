/*
 * Builds the challenge server's endpoint URLs from one base address. The private constructor makes
 * that base once from Host and Port, and each property appends a fixed path name. The lazy
 * Instance getter creates the object on first use without locking. HTTPTimeOut and FrameRate are
 * plain static values for callers to read.
 */
using UnityEngine;

public class HttpConfigs
{
    private static HttpConfigs instance;

    private string Host = "api.example";

    private int Port = 9003;

    public static float HTTPTimeOut = 180f;

    public static float FrameRate = 0.3f;

    private string Address;

    private HttpConfigs()
    {
        Init();
    }

    public static HttpConfigs Instance
    {
        get
        {

            if (instance == null)
            {
                instance = new HttpConfigs();
            }
            return instance;
        }
    }

    void Init()
    {
        // The base ends with a slash, so each endpoint property can append its name directly, and
        // changing Host or Port changes every endpoint.
        Address = string.Format("http://{0}:{1}/GameService/", Host, Port);
    }

    public string UpdateChallengeFraction
    {
        get
        {
            return Address + "ChallengeFraction";
        }
    }
    public string UpdateChallengeTop
    {
        get
        {
            return Address + "ChallengeTop";
        }
    }
    public string ChallengeReward
    {
        get
        {
            return Address + "ChallengeReward";
        }
    }
    public string PlayersRemind
    {
        get
        {
            return Address + "PlayersRemind";
        }

    }
    public string PlayersArchive
    {
        get
        {
            return Address + "PlayersArchive";
        }
    }
    public string PlayersLottery
    {
        get
        {
            return Address + "PlayersLottery";
        }
    }
}
