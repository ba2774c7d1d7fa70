/*
 * Each coin checks every frame whether it overlaps the player's static position. On a hit it parks
 * itself far below the track, switches to Eating and reports itself through Player's static
 * fields. While Player.CiTieAction is set, a coin within Player.CiTieDis of the player's transform
 * is latched into following it until it is eaten or reset. Reset readies a pooled coin again, and
 * its multiplier picks the material and becomes CoinCount.
 */
using UnityEngine;

public class Coin : MonoBehaviour 
{

    public GameObject	Model;
    public CoinState	State;
	public GameObject 	GameObjectGoldAnim;

    private	Vector3			CurrentAngle;
	private GameObject		CurrentGoldAnim;
	private Pool			PoolIns;
	private bool attactByCiTie;
	private SystemControl SystemControlIns;
	private int	multiple = 1;
	
	public int CoinCount
	{
		get{
			return multiple;
		}
	}
	
    void Start()
    {
        State = CoinState.Normal;
        CurrentAngle = transform.localEulerAngles;
		PoolIns = Pool.GetInstance();
    }
	
	public static float NormalPlayerYHalf = 1;
	public static float NormalPlayerXHalf = 0.5f;
	public static float NormalPlayerZHalf = 0.5f;
	public static float CoinRadius = 0.2f;
	/// <summary>
	/// Returns true when a coin of radius aRadius at a overlaps, on one axis, a span of half-width
	/// lineHalfWidth centred on linea; e.g. a=1.0, linea=1.6, radius 0.2, half-width 0.5 gives 0.6
	/// &lt;= 0.7, so true.
	/// </summary>
	bool CheckPointWithPerpendicularLine(float a,float aRadius,float linea,float lineHalfWidth){
		if(Mathf.Abs(linea-a)>aRadius+lineHalfWidth){
			return false;
		}
		return true;
	}
	/// <summary>
	/// Both axes of the pair must overlap for a hit.
	/// </summary>
	bool CheckPointWithPlane(float a,float b,float linea,float lineb,float lineoffseta,float lineoffsetb){
		int hits = 0;
		if(CheckPointWithPerpendicularLine(a,CoinRadius,linea,lineoffseta)){
			hits ++;
		}
		if(CheckPointWithPerpendicularLine(b,CoinRadius,lineb,lineoffsetb)){
			hits ++ ;
		}
		if(hits <= 1){
			return false;
		}
		return true;
	}
	/// <summary>
	/// Any two of the three axis pairs already cover x, y and z, so passing two planes means the
	/// coin's bounds overlap the player's box on every axis.
	/// </summary>
	bool CheckCoinWithPlayer(Vector3 coinPos,Vector3 plyPos){
		int hits = 0;
		if(CheckPointWithPlane(coinPos.x,coinPos.y,plyPos.x,plyPos.y,NormalPlayerXHalf,NormalPlayerYHalf))
			hits ++;
		if(CheckPointWithPlane(coinPos.y,coinPos.z,plyPos.y,plyPos.z,NormalPlayerYHalf,NormalPlayerZHalf))
			hits ++;
		if(CheckPointWithPlane(coinPos.z,coinPos.x,plyPos.z,plyPos.x,NormalPlayerZHalf,NormalPlayerXHalf))
			hits ++;
		if(hits <= 1){
			return false;
		}
		return true;
	}
	
    void Update()
    {
		// Coins parked at y -1000 after pickup skip all further work.
		if(transform.position.y<-100.0f){
			return;
		}
		// The z test alone cheaply rejects most coins before the full box check runs.
		if(Mathf.Abs(Player.PlayerPosition.z-transform.position.z)<NormalPlayerZHalf+CoinRadius&&CheckCoinWithPlayer(transform.position,Player.PlayerPosition))
		{
			Vector3 pos = transform.position;
			pos.y = -1000;
			transform.position = pos;
            State = CoinState.Eating;
			attactByCiTie = false;
			Player.PlayerHitCoin = true;
			Player.CoinPlayerHit= this;
        }
		if(null != CurrentGoldAnim && !CurrentGoldAnim.animation.isPlaying)
		{
			CurrentGoldAnim.SetActive(false);
			PoolIns.FreeGameObject(CurrentGoldAnim);
			CurrentGoldAnim = null;
		}
		if(Player.CiTieAction && !attactByCiTie)
		{
			//被磁力影响
			if(null == SystemControlIns)
			{
				SystemControlIns = SystemControl.Instance;	
			}
			float dis = Vector3.Distance(SystemControlIns.Trans_Player.transform.position,transform.position);
			if(dis<Player.CiTieDis)
			{
				attactByCiTie = true;
			}
		}
		
		if(attactByCiTie)
		{
			// Moves up to 2 units per frame, not scaled by frame time.
			transform.position = Vector3.MoveTowards(transform.position,SystemControlIns.Trans_Player.transform.position,2.0f);
		}
		
    }

    public void Reset(int mul)
    {
		attactByCiTie = false;
        State = CoinState.Normal;
        if(!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
		if(null == SystemControlIns)
		{
			SystemControlIns = SystemControl.Instance;
		}
		
		// Without SystemControl the method returns before multiple is set, so CoinCount keeps its
		// earlier value.
		if(null == SystemControlIns)
		{
			return;	
		}
		
		if(mul == 1)
		{
			Model.renderer.material = SystemControlIns.CoinMaterial_Yellow;
		}
		else if(mul == 3)
		{
			Model.renderer.material = SystemControlIns.CoinMaterial_Red;	
		}
		else if(mul == 5)
		{
			Model.renderer.material = SystemControlIns.CoinMaterial_Blue;	
		}
		// Values other than 1, 3 or 5 keep the previous material but still set the count.
		multiple = mul;
    }
	
	void OnTriggerEnter(Collider other)
	{
		string tag = other.gameObject.tag;
		// Unlike the check in Update, this path does not set Player.PlayerHitCoin or
		// Player.CoinPlayerHit.
		if(tag == "PLAYER")
		{
			Vector3 pos = transform.position;
			pos.y = -1000;
			transform.position = pos;
			State = CoinState.Eating;
			attactByCiTie = false;
		}
	}

    public void SetAngle(float angle)
    {
        CurrentAngle.y = angle;
        // x and z come from the local angles read in Start but are written back as world angles.
        transform.eulerAngles = CurrentAngle;
    }

}
