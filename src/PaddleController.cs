/*
 * Moves the paddle sideways by device tilt and bounces the ninja off it. NinjaSpawned turns
 * movement on and NinjaDestroyed recenters the paddle and stops it, so it stays still between
 * lives. On contact the ninja gets an upward force tilted by how far from the paddle's center it
 * landed, and level games count a jump.
 */
using UnityEngine;

public class PaddleController : MonoBehaviour , INinjaListener{
	
	protected IngameMusicStore ingameMusic;
	
	private tk2dSprite paddleSprite;
	private float paddleWidth;
	
	private bool movePaddle;
	
	private GameManager manager;
	
	// Use this for initialization
	void Start () {
		ingameMusic = GameObject.Find("game_manager").GetComponent<IngameMusicStore>();
		manager = GameObject.Find("game_manager").GetComponent<GameManager>();
		ResetPosition();
		paddleSprite = GetComponent<tk2dSprite>();
		paddleWidth = paddleSprite.GetBounds().size.x;
		
	}
	
	public void ResetPosition () {
		if(PortingHelper.isHD()){
			transform.position = new Vector3(GScreen.width/2, 280f  , 136);
		}else{
			transform.position = new Vector3(GScreen.width/2, 200f, 136);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( !movePaddle){
			return;
		}
		
		float xSpeed = -Input.acceleration.x; 
		
		float MOVEUNITS = PortingHelper.X_Proportional(600, 480);
		
		float moveUnits = MOVEUNITS * Time.deltaTime;
		
		if( xSpeed > 0 ){
			//going left
			
			xSpeed = Mathf.Abs(xSpeed);			
			// Moves only while the center lies in (width/2, screen width - width/2], then clamps
			// back; the left clamp to width/2 + 1 keeps the next frame's strict test true. A zero
			// tilt falls to the right branch and moves nothing.
			if(transform.position.x > paddleWidth/2 && transform.position.x <= (GScreen.width-paddleWidth/2)){
				transform.Translate(Vector3.left * xSpeed * moveUnits);
				
				if(transform.position.x <= paddleWidth/2){
					transform.position = new Vector3(paddleWidth/2 + 1, transform.position.y, transform.position.z);
				}else if(transform.position.x > (GScreen.width-paddleWidth/2)){
					transform.position = new Vector3((GScreen.width-paddleWidth/2), transform.position.y, transform.position.z);
				}
			}
		}else{
			//going right
		
			xSpeed = Mathf.Abs(xSpeed);
			if(transform.position.x > paddleWidth/2 && transform.position.x <= (GScreen.width-paddleWidth/2)){
				transform.Translate(Vector3.right * xSpeed * moveUnits);
				if(transform.position.x <= paddleWidth/2){
					transform.position = new Vector3(paddleWidth/2 + 1, transform.position.y, transform.position.z);
				}else if(transform.position.x > (GScreen.width-paddleWidth/2)){
					transform.position = new Vector3((GScreen.width-paddleWidth/2), transform.position.y, transform.position.z);
				}
			}
		}
	}
		
	void OnCollisionEnter(Collision collision) {		
		if(collision.gameObject.tag == GameContstants.NINJA_TAG_NAME){	
			NinjaManager ninjaManager = collision.gameObject.GetComponent<NinjaManager>();
			
			// A noMaterial ninja gets no force, no jump count and no sound.
			if(ninjaManager.noMaterial)
				return;
			
			if(GameManager.GameType == GameManager.Type.TYPE_LEVEL){
				GameManager.Level.JumpNumber++;	
			}
			
			Vector3 positionNinja = collision.gameObject.transform.position;
			
			bool area = positionNinja.x >= transform.position.x;
			
			float diffX = Mathf.Abs(positionNinja.x - transform.position.x);				
			
			// A drunk ninja hitting within 10 units of center gets a random offset of a quarter to
			// half the width, so it isn't sent straight up.
			if(ninjaManager.Drunk && diffX < 10){
				diffX = UnityEngine.Random.Range(paddleWidth/4, paddleWidth/2);
			}
			
			// Angle grows linearly from 0 at the center to the max at the edge: with width 120 and
			// a hit 30 off center it is max * 30/60, half the max.
			float angle = (ninjaManager.Drunk ? 
							GameContstants.MAX_DRUNK_ANGLE :
							GameContstants.MAX_ANGLE) * diffX / (paddleWidth/2);

			
			// Hits on or right of center get a negative angle, which rotates Vector3.up about z
			// toward the right; a drunk ninja has the sign flipped once more, so it bounces the
			// other way.
			angle = ( area ) ? angle *= -1 : angle;
			if(ninjaManager.Drunk) {
				angle *= -1f;
			}
			
			Vector3 direction = Vector3.up;
			Quaternion rotate =  Quaternion.AngleAxis(angle,Vector3.forward);
			Vector3 rotateDirection = rotate * direction;
			// Half of FORCE_VALUE_ with gravity off, three quarters with it on.
			Vector3 finalForce = rotateDirection * (ninjaManager.GravityOff ? GameContstants.FORCE_VALUE_ / 2.0f : GameContstants.FORCE_VALUE_ * 3.0f / 4.0f);
						
			ninjaManager.QueueForce(finalForce);	
			
			MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.LANTERN), 1);	
		}
	}
	
	public void NinjaHit(){}
		
	public void NinjaSpawned(){	
		movePaddle = true;		
	}
	
	public void NinjaImpaled(){}
	
	public void NinjaDestroyed(){
		ResetPosition();
		movePaddle = false;
	}
}
