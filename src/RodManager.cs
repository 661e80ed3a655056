/*
 * Drives a fishing rod and the player's walk from joystick input, according to the game manager's
 * state. Joystick moves set the rod's rotation during reeling, bite and fishon, or step the player
 * along "PlayerPath" during casting. Each frame, Update bends the rod from the line slack while
 * reeling, or from the angle toward the target during bite and fishon. Bending moves RodTip,
 * either linearly from the rest position captured by SetRodTip or along the pos point table.
 * SetDefoultRotation blocks input until its iTween rotation calls OnDefaulted, and the short cast
 * methods forward to the GUI, animation, line and manager.
 */
using UnityEngine;

public class RodManager : MonoBehaviour {
	private GUIController gui;
	public Transform target;
	/// <summary>
	/// Guards SetRodTip so the rest position of the tip is captured only once and later bends
	/// offset from it.
	/// </summary>
	private bool isSetted = false;
	private float f;
	public Transform rod;
	public bool isDebug;
	public GameObject DummyRod;
	private float lastTime = 0;
	public Bass bass;
	public LineScript line;
	public static Vector2 rodNum = Vector2.zero;
	public MegaBend bend;
	private float prevX;
	private float prevY;
	private float prevZ;
	public GameObject RodTip;
	public GameManager manager;
	public GameObject player;
	private bool isMoving = false;
	/// <summary>
	/// Local tip positions that BendFight samples with iTween.PointOnPath, picking a point by the
	/// bend fraction.
	/// </summary>
	Vector3[] pos = new Vector3[] { new Vector3(-5.596921f,-0.005089159f,-0.001930572f), new Vector3(-5.578452f,-0.4166927f,-0.001930237f), new Vector3(-5.51965f,-0.8102779f,-0.001930237f), new Vector3(-5.418542f,-1.212873f,-0.001930237f), new Vector3(-5.274f,-1.594007f,-0.001930237f), new Vector3(-5.112264f,-1.961493f,-0.001930237f), new Vector3(-4.91189f,-2.306082f,-0.001930237f), new Vector3(-4.68101f,-2.633322f,-0.001930237f), new Vector3(-4.414562f,-2.90888f,-0.001930237f), new Vector3(-4.136154f,-3.179434f,-0.001930237f), new Vector3(-3.793643f,-3.397429f,-0.001930237f), new Vector3(-3.486299f,-3.620901f,-0.001930237f), new Vector3(-3.130724f,-3.770597f,-0.001930237f), new Vector3(-2.79096f,-3.900724f,-0.001930237f), new Vector3(-2.417858f,-3.983435f,-0.001930237f), new Vector3(-2.069999f,-4.051596f,-0.001930237f), new Vector3(-1.727342f,-4.051596f,-0.001930237f), new Vector3(-1.367103f,-4.051596f,-0.001930237f), new Vector3(-1.034643f,-3.993742f,-0.001930237f) };
	/// <summary>
	/// Converts negative line slack into bend degrees in BendFight; for example, slack -2 gives 80,
	/// which is then capped by the target angle.
	/// </summary>
	float rodBendritsu = 40;
	private float pathLength;
	private float percent;
	public Transform lookAt;
	private float distance;

	
	public Vector2 targetVec = Vector2.zero;
	public Vector2 currentVec = Vector2.zero;
	
	public float maxBendLineSlack = -4f;
	Vector3 currentRotation = new Vector3(0,90,270);
	Vector2 lastVec = new Vector2(0,0);

	Vector3 defaultRotation = new Vector3(0,90,0);
	
	public bool isEnable = true;
	public Transform rurePos;
	public GameObject rureObj;
	
	
	public float maxBend = 65;
	public float bendRitsu = 10;
	
		Vector3 currentPlayerRotation = new Vector3(0,0,0);
	
	
	
	void Start () {
		gui = GameObject.FindGameObjectWithTag("GUIController").GetComponent<GUIController>();
		targetVec = Vector2.zero;
		currentVec = Vector2.zero;
		SetRodTip();
		
		pathLength = iTween.PathLength(iTweenPath.GetPath("PlayerPath"));
		// Starts the player halfway along the path, so percent is 0.5 for both paths.
		distance = 0.5f*pathLength;
		percent = distance / pathLength;
		iTween.PutOnPath(player, iTweenPath.GetPath("PlayerPath"), percent);
		iTween.PutOnPath(lookAt, iTweenPath.GetPath("LookAtPath"), percent);
		rureObj.transform.position = rurePos.position;
		player.transform.LookAt(lookAt.position , Vector3.up);
	}
	
	public void SetRodTip(){
		if(!isSetted){
			isSetted = true;
			prevX =RodTip.transform.localPosition.x;
			prevY =RodTip.transform.localPosition.y;
			prevZ =RodTip.transform.localPosition.z;
		}
	}
	
	public void BendFight(float euler){
		// The angle between the rod's -right and the direction to the target, measured in the
		// plane perpendicular to the rod's forward axis.
		f = Mathf.Abs(AxisAngleOnAxisPlane(rod.transform.position, -rod.transform.right,  target.position - rod.transform.position, rod.transform.forward));
		if(f>180){
			f = 180;
		}
		if(f<0){
			f = 0;
		}
		// A slack of zero or less means the line is taut, and the bend is the smaller of slack
		// times rodBendritsu and the target angle f. For example, slack -1.5 gives 60; if f is 45,
		// the bend is 45. Positive slack leaves the rod straight.
		if(LineScript.lineSlack <=0){
			if(Mathf.Abs(LineScript.lineSlack) * rodBendritsu >f){
				bend.angle = f;
			}else{
				bend.angle = Mathf.Abs(LineScript.lineSlack) * rodBendritsu;
			}
		}else{
			bend.angle = 0;
		}

		// 5.555556/1000 is about 1/180, so a bend of 0 to 180 degrees maps to a path fraction of 0
		// to 1; a bend of 90 picks the midpoint.
		f = 5.555556f/1000f * bend.angle;
		RodTip.transform.localPosition = iTween.PointOnPath(pos, f);
		
		if(euler !=0 ){
			rod.transform.RotateAround(rod.transform.position , -rod.transform.right , euler);
		}

	}
	/// <summary>
	/// Projects toDirection onto the plane perpendicular to axis and returns its angle from
	/// fromDirection in degrees. The result is negative when the projection lies opposite to
	/// cross(axis, fromDirection). The clamp keeps Acos defined when rounding pushes the dot
	/// product past ±1.
	/// </summary>
	float AxisAngleOnAxisPlane(Vector3 origin, Vector3 fromDirection, Vector3 toDirection, Vector3 axis) {
		fromDirection.Normalize();
		axis.Normalize();
		Vector3 toDirectionProjected = toDirection - axis * Vector3.Dot(axis, toDirection);
		toDirectionProjected.Normalize();
		return Mathf.Acos(Mathf.Clamp(Vector3.Dot(fromDirection, toDirectionProjected), -1.0f, 1.0f)) * (Vector3.Dot(Vector3.Cross(axis, fromDirection), toDirectionProjected) < 0 ? -Mathf.Rad2Deg : Mathf.Rad2Deg);
	}

	void Update(){

		// The state chooses the bend source: line slack while reeling, or the rod-to-target angle
		// plus a matching rotation during bite and fishon.
		if(manager.state==GameState.reeling){
			Bend(LineScript.lineSlack);
		}else if(manager.state == GameState.bite||manager.state==GameState.fishon){
			BendFight(AxisAngleOnAxisPlane(transform.position, transform.TransformDirection(Vector3.down),  target.position - transform.position, -transform.right) );
		}
	}
	
	
	public void OnJoystickTouchUp(){
		if(isEnable){
			// Releasing the stick resets the rod except during cast and result; during cast it
			// stops a walk in progress.
			if(manager.state != GameState.cast & manager.state != GameState.result){
				SetDefoultRotation(true);
			}
			if(manager.state == GameState.cast){
				if(isMoving){
					isMoving = false;
					OnStopMove();
				}
			}
		}
	}
	
	void OnStopMove(){
		PlayFootSteps(false);
		manager.OnStopMove();
	}
		
	
	/// <summary>
	/// Poses DummyRod with the stick rotation, then swings it about its -right axis by its angle to
	/// the target and returns the result. The real rod can then aim at the fish without being moved
	/// twice. A tilt of kyori 1 gives z = 270; kyori 0 gives 360.
	/// </summary>
	Quaternion GetRodRotation(float x, float kyori){
		currentRotation.z = 360-kyori*90;
		currentRotation.x = x;
		DummyRod.transform.localRotation = Quaternion.Euler(currentRotation);
		
			DummyRod.transform.RotateAround(DummyRod.transform.position, -DummyRod.transform.right, AxisAngleOnAxisPlane(DummyRod.transform.position, DummyRod.transform.TransformDirection(Vector3.down),  target.position - DummyRod.transform.position, -DummyRod.transform.right));
		return DummyRod.transform.localRotation;
	}
	
	void SetRodRotation(float x, float kyori){
		currentRotation.z = 360-kyori*90;
		currentRotation.x = x;
		if(manager.state==GameState.bite||manager.state == GameState.fishon){
			rod.transform.localRotation = GetRodRotation(x, kyori);
			
		}else{
			rod.transform.localRotation = Quaternion.Euler(currentRotation);
		}
	}
	
	public void OnJoystickMove(Vector2 move){
		if(isEnable){
			if(manager.state ==GameState.reeling){
				rodNum = move;
				SetRodRotation(GetRotation(move), GetKyori(move));
			}else if(manager.state == GameState.cast){
				rodNum = move;
				rodNum = move;
				SetPlayerRotationCast(move.x);
			}else if(manager.state ==GameState.bite){
				rodNum = move;
				SetRodRotation(GetRotation(move), GetKyori(move));
				if(Vector2.Distance(lastVec, move)!=0){
					// Passes the stick's movement since the last call (last minus current) and its
					// speed, which is distance divided by the time since lastTime.
					bass.SetFook(new Vector2(lastVec.x - move.x, lastVec.y- move.y), Vector2.Distance(lastVec, move) / (Time.time - lastTime));
				}
			}else if(manager.state == GameState.fishon){
				rodNum = move;
				SetRodRotation(GetRotation(move), GetKyori(move));
			}
		}
		// Recorded even when input is disabled, so the next hook speed uses the latest position.
		lastVec = move;
		lastTime = Time.time;
	}
	
	/// <summary>
	/// Returns the stick direction in degrees, clockwise from +y toward +x. For example, (1,1)
	/// gives 45, (1,-1) gives 135, (-1,-1) gives 225 and (-1,1) gives 315; the zero vector gives 0.
	/// </summary>
	float GetRotation(Vector2 vec){
		if(vec.x == 0 & vec.y==0){
			return 0;
		}else if(vec.x <=0 ){
			if(vec.y <=0){
				if(vec.x==0){
					return 180;
				}else if(vec.y == 0){
					return 270;
				}else{
				return 180 + Mathf.Atan(vec.x / vec.y) * Mathf.Rad2Deg   ;
				}
			}else{
				if(vec.x==0){
					return 0;
				}
				return 360+ Mathf.Atan(vec.x / vec.y) * Mathf.Rad2Deg;
			}
		}else{
			if(vec.y <= 0){
				if(vec.y==0){
					return 90;
				}
				return 180 +  Mathf.Atan(vec.x / vec.y) * Mathf.Rad2Deg;
			}
			return Mathf.Atan(vec.x / vec.y) * Mathf.Rad2Deg;
		}
	}
	
	/// <summary>
	/// The stick's magnitude, used as the rod's tilt amount.
	/// </summary>
	float GetKyori(Vector2 pointA ) {
		float dy = pointA.y;
		float dx = pointA.x;
		return Mathf.Sqrt(dy * dy + dx * dx) ;
	}
	
	/// <summary>
	/// Rotates to defaultRotation when isCast is true and to (0,90,-90) otherwise. Input stays
	/// disabled for the 0.5-second tween until OnDefaulted runs.
	/// </summary>
	public void SetDefoultRotation(bool isCast){
		
			targetVec = Vector2.zero;
		rodNum = Vector2.zero;
		currentVec = Vector2.zero;
		if(isCast){
			isEnable = false;
			iTween.RotateTo(gameObject, iTween.Hash("rotation", defaultRotation, "islocal" , true, "time", 0.5f, "oncomplete", "OnDefaulted", "oncompletetarget", gameObject, "ignoretimescale", false));	
		}else{
			isEnable = false;
			iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0,90,-90), "islocal" , true, "time", 0.5f, "oncomplete", "OnDefaulted", "oncompletetarget", gameObject, "ignoretimescale", false));	
		}
	}
	
	public void OnDefaulted(){
		isEnable = true;
	}

	/// <summary>
	/// Negative slack times bendRitsu gives the bend, capped at maxBend; slack -3 gives 30, and -8
	/// gives 80, capped to 65. Positive slack leaves the rod straight.
	/// </summary>
	public void Bend(float angle){
		if(angle > 0){
			angle = 0;
			bend.angle = 0;
		}else{
			bend.angle = -( angle*bendRitsu);
			if(bend.angle > maxBend){
				bend.angle = maxBend;
			}
		}
		
		// The tip offset grows linearly with bend.angle from the rest values stored by SetRodTip,
		// so SetRodTip must have run first.
		if(angle <= 90){
			RodTip.transform.localPosition = new Vector3(prevX + 0.01577834f * bend.angle , prevY - 0.03547195f * bend.angle , prevZ -0.0000000074f* bend.angle ); 
		}else{
			RodTip.transform.localPosition = new Vector3(prevX + 0.05096451f * bend.angle, prevY - 0.04419899f * bend.angle, prevZ -0.0000000075f * bend.angle );
		}

	}


	public void CastAnimation(){
		gui.reel.isEnable = true;
		gui.OnCast();
	}
	
	public void OnTakeBack(){
		animation.Play("Cast");
	}
	
	public void LineActive(){
		line.HideLine(false);
	}
	
	public void CastAnimation2(){
		animation.Play();
	}
	
	public void CastEvent(){
		manager.OnCast();
	}
	
	public void CastEnd(){
		transform.localRotation = Quaternion.Euler(defaultRotation);
	}
	
	/// <summary>
	/// Checks IsPlaying so repeated calls neither restart nor re-stop the loop.
	/// </summary>
	void PlayFootSteps(bool isPlay){
		if(isPlay){
			if(!AudioController.IsPlaying("footSteps")){
				AudioController.Play("footSteps");
			}
		}else{
			if(AudioController.IsPlaying("footSteps")){
				AudioController.Stop("footSteps");
			}			
		}
	}
	
	/// <summary>
	/// A left stick steps back 0.4 and a right stick steps forward 0.4, refusing steps that would
	/// run past the path's ends. With pathLength 20 and distance 19.2, (19.2+1)/20 = 1.01, so the
	/// player stops. x == 0 ends the walk.
	/// </summary>
	void SetPlayerRotationCast(float x){
		if(x<=0){
			if(x!=0){
				if((distance - 0.5f) / pathLength < 0){
					PlayFootSteps(false);
					return;
				}
				PlayFootSteps(true);
				
				distance -= 0.4f;
				isMoving = true;
			}else{
				isMoving =false;
				OnStopMove();
			}
		}else{
			if((distance + 1.0f) / pathLength > 1){
				PlayFootSteps(false);
				return;
			}
			PlayFootSteps(true);
			distance += 0.4f;
			isMoving = true;
		}
		
		percent = distance / pathLength;
		MovePlayer();
	}
	
	/// <summary>
	/// Puts the player and lookAt at the same fraction of their paths, moves rureObj to rurePos
	/// facing along the player's forward, then turns the player toward lookAt.
	/// </summary>
	void MovePlayer(){
		iTween.PutOnPath(player , iTweenPath.GetPath("PlayerPath"), percent);
		iTween.PutOnPath(lookAt, iTweenPath.GetPath("LookAtPath"), percent);
		rureObj.transform.position = rurePos.position;
		rureObj.transform.LookAt(rureObj.transform.position + 10 * player.transform.TransformDirection(Vector3.forward));		
		player.transform.LookAt(lookAt.position, Vector3.up);
	}
}
