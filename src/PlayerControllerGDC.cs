using UnityEngine;
using System.Collections;

/// <summary>
/// Ball that latches onto planets and jumps off them. Screen edges wrap it to the opposite side,
/// and it leaves a fading tail of spheres or quads.
/// </summary>
public class PlayerControllerGDC : MonoBehaviour {
	public float maxVelocity = 12f;		// Max velocity the player can go.
	public float minVelocity = 0.2f;	// Min velocity the player can be going at situation like when the Player is bouncing with the Plane.
	public float jumpVelocity = 7f;		// Velocity which the player will jump off of the planet.
	public float tailRadius = 0.28f;		// size of each part of the tail.
	public float tailLifespan = 0.15f;		// lifespan of the tail.
	public int spheresPerUpdate = 1;		// number of tail parts created per frame.
	public bool useQuad = false;
	public GameObject planetExplosion;		// sprite to play upon hitting a planet.
	public AudioSource jumpSound;

	public Material tailColor;

	private bool onPlanet = false;			// is player currently orbiting a planet?
	private bool isGravityPushEnabled = false;
	private bool isGravityPullEnabled = false;
	private GameObject gravityField;
	private float xMin = 0f, xMax = 0f, yMin = 0f, yMax = 0f;
	private Vector3 lastPosition;
	private Vector3 lastTopPoint;
	private Vector3 lastBottomPoint;
	private bool firstDraw = false;
	/// <summary>
	/// Public jump counters. While on a planet, jump &gt; jumped fires a jump with no input. In
	/// flight, jump is pulled back down to jumped.
	/// </summary>
	public int jump = 0, jumped = 0;
	private CounterMessageController counterMessageController;
	// Use this for initialization
	void Start () {
		// Edges are computed once, so later camera or resolution changes do not move the wrap
		// bounds.
		Camera mainCam = Camera.main;
		Vector3 bottomLeft = mainCam.ScreenToWorldPoint(new Vector3(0f, 0f, 0f));
		Vector3 topRight = mainCam.ScreenToWorldPoint(new Vector3(mainCam.pixelWidth, mainCam.pixelHeight, 0));
		xMin = bottomLeft.x;
		xMax = topRight.x;
		yMin = bottomLeft.y;
		yMax = topRight.y;

		GameObject theCounterMessage = GameObject.FindWithTag("CounterMessage");

		// Requires an object tagged "CounterMessage" with a CounterMessageController, or this line
		// throws.
		counterMessageController = theCounterMessage.GetComponent<CounterMessageController>();

		jumped = 0;
	}
	
	// Update is called once per frame
	void Update () {

		// Only at timeScale exactly 1, so the paused start screen (timeScale 0) neither ticks the
		// counter nor ends the game.
		if(Time.timeScale == 1)
		{
		

		// A limitedTime of 0 or less means no time limit.
		if(counterMessageController.limitedTime > 0)
		{
		LeanTween.dispatchEvent(EventKey.UPDATE_COUNTER_MESSAGE);
		}

		if(counterMessageController.limitedTime > 0 && counterMessageController.timer <= 0)
		{
		LeanTween.dispatchEvent(EventKey.GAME_OVER);
		}
		}
		// If the Player is on a planet they will wait for a player to touch the screen to jump off.
		// If the Player in not on a planet they will fall according to Physics. 

		if(onPlanet == true)
		{
			// If the player Touches the screen of the device, the Player will jump off of a planet. If the Player is currently not orbiting a planet nothing will happen.
			// Single touch corresponds to finger or left mouse button.

		if(	(Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetKeyDown(KeyCode.Space) || jump > jumped)
			{
				// Counts every jump, including ones triggered through the jump counter.
				jumped++;

				if(counterMessageController.limitedJumps > 0)
				{
				LeanTween.dispatchEvent(EventKey.EDIT_LIMITED_JUMPS);
				}

				// Player no longer orbiting a planet.
				onPlanet = false;
				GameState.Instance.onPlanet = false;

				// Re-enable gravity for the player
				this.rigidbody.useGravity = true;

				// Allow collisions again
				this.rigidbody.detectCollisions = true;

				// The body must be non-kinematic before its velocity is set, or the new velocity
				// has no effect.
				this.rigidbody.isKinematic = false;	
                
                this.rigidbody.velocity = Vector3.zero;
                this.rigidbody.angularVelocity = Vector3.zero;

                // The parent is always the planet set in OnTriggerEnter.
                GameObject planet = this.gameObject.transform.parent.gameObject;

				
				// Set the jump direction to move away from the center of the planet.
                Vector3 direction = this.gameObject.transform.position - planet.transform.position;
				// Radial jump away from the planet centre at jumpVelocity, 7 by default, still
				// under the maxVelocity clamp of 12.
				this.rigidbody.velocity = direction.normalized * jumpVelocity;

				// Detach the player from the planet.
				this.gameObject.transform.parent = null;

				// The player is already detached here, so Shrink works on the planet without the
				// player as its child.
				if(planet.tag == "PurplePlanet")
				{
					PurplePlanetController planetController = planet.GetComponent<PurplePlanetController>();
					planetController.Shrink();
				}
				
			}
		}
		else
		{
			// Drops jump requests made in flight, so none fire on the next landing.
			if(jump > jumped)
			{
				jump = jumped;
			}
		}

		// Only draw the tail when the player hasn't moved too far since the last frame.
		if(firstDraw == true && Time.timeScale > 0 && (Vector3.Distance(this.gameObject.transform.position, lastPosition) < 1))
		{
			// Reached only when the move since the last frame is under 1 unit, so screen wraps and
			// portal jumps leave no streak across the screen.
			if(useQuad == true)
			{
				Vector3 startPosition = gameObject.transform.position;
				Vector3 endPosition = lastPosition;
				
				Vector3 center = Vector3.Lerp(startPosition, endPosition, 0.5f);
				
				Vector3 forwards = new Vector3(endPosition.x - startPosition.x, endPosition.y - startPosition.y, 0);
				Vector3 leftwards = new Vector3(-1*forwards.y, forwards.x, 0);

				Vector3 vert1 = startPosition + (leftwards.normalized * tailRadius * 0.5f) - center;
				Vector3 vert2 = lastTopPoint - center;
				Vector3 vert3 = startPosition - (leftwards.normalized * tailRadius * 0.5f) - center;
				Vector3 vert4 = lastBottomPoint - center;

				createSegment(center, vert1, vert2, vert3, vert4, tailLifespan);
				
				// Carried to the next frame so consecutive quads share an edge.
				lastTopPoint = vert1 + center;
				lastBottomPoint = vert3 + center;
			}
			else 
			{
				// Size of each part of the tail.
				float sphereDistanceRatio = 1f / spheresPerUpdate;


				// Calculate lifespan of each part of the tail according to the total lifespan and the distance ratio.
				float decayRatio = Time.deltaTime / spheresPerUpdate;

				// Attach spheresPerUpdate GameObjects to our tail. These parts of the tail will 
				// begin to shrink and fade at a rate based on the tailLifespan.
				for(int i = 0; i < spheresPerUpdate; i++)
				{
					// Sphere i sits at fraction i/spheresPerUpdate toward the last position. With
					// 4 spheres that is 0, 0.25, 0.5 and 0.75, never the last position itself.
					// With spheresPerUpdate 0 the loop never runs.
					Vector3 position = Vector3.Lerp (this.gameObject.transform.position, lastPosition, i * sphereDistanceRatio);
					// Calculate radius of tail segment according to sphere's distance ratio.
					float radius = Mathf.Lerp(tailRadius, 0, i * decayRatio / tailLifespan);

					// Create sphere. Yaaayy!
					GameObject sphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);

					// Reading renderer.material after this creates a per-sphere copy, so the color
					// change below leaves tailColor untouched.
					sphere.renderer.material = tailColor;

					// Fade the sphere's color according to its age.
					Color alphaColor = tailColor.color;
					// Same fraction as the radius. With deltaTime 0.016, 4 spheres and lifespan
					// 0.15, decayRatio is 0.004 and sphere 3 starts at alpha 0.92. Mathf.Lerp
					// clamps t to 0..1.
					alphaColor.a = Mathf.Lerp(1, 0, i*decayRatio/tailLifespan);
					sphere.renderer.material.color = alphaColor;
				
					// Set the sphere's location.
					position.z = 10;
					// z is 10, off the z = 0 play plane the player is held to.
					sphere.transform.position = position;
					// Set the sphere's size.
					sphere.transform.localScale = new Vector3(radius,radius,radius);
					// Needs an "Ambient" layer defined in the project.
					sphere.layer = LayerMask.NameToLayer("Ambient");
					// Don't create a collider for the sphere.
					sphere.collider.enabled = false;
				
					// Fade, shrink and Destroy share one duration, so a sphere vanishes as it
					// reaches zero. Sphere 3 above lives 0.15 - 0.012 = 0.138 s.
					LeanTween.alpha(sphere, 0.0f, tailLifespan - i*decayRatio);
					LeanTween.scale(sphere, new Vector3(0, 0, 0), tailLifespan - i*decayRatio);
					// Destroy said sphere upon its lifespan.
					Destroy(sphere, tailLifespan - i*decayRatio);
					// The sphere's own material copy goes with it.
					Destroy(sphere.renderer.material, tailLifespan - i*decayRatio);

					// Finished with this sphere. Get rid of it for the next update.
				}
			}
		}
		else
		{
			// The first frame, and one after a wrap or portal, only records where the tail starts.
			firstDraw = true;
			lastTopPoint = lastBottomPoint = this.gameObject.transform.position;
		}

		// Updated every frame, including skipped ones, so the next distance check is against this
		// frame.
		lastPosition = this.gameObject.transform.position;
	}
	

	/// <summary>
	/// Order: flatten to z 0 and wrap, apply field force, then clamp speed.
	/// </summary>
	void FixedUpdate()
	{
		// The player will always move in the XY plane so we just enforce the z parameter to be 0.
		Vector3 newPos = this.gameObject.transform.position;
		newPos.z = 0;

		// else-if wraps one axis per step. A corner exit wraps x now and y on a later step.
		if(this.gameObject.transform.position.x < xMin)
		{
			// Lands exactly on the opposite bound. The checks are strict, so it does not wrap
			// straight back.
			newPos.x = xMax;
		}
		else if(this.gameObject.transform.position.x > xMax)
		{
			newPos.x = xMin;
		}
		else if(this.gameObject.transform.position.y < yMin)
		{
			newPos.y = yMax;
		}
		else if(this.gameObject.transform.position.y > yMax)
		{
			newPos.y = yMin;
		}

		if(newPos.x != this.gameObject.transform.position.x || newPos.y != this.gameObject.transform.position.y)
		{
			LeanTween.dispatchEvent((int)EventTypes.SCREENWRAP);
		}

		this.gameObject.transform.position = newPos;

		// Push wins if both flags are set. Both share gravityField, so the field entered last is
		// the one used.
		if(isGravityPushEnabled == true && gravityField != null)
		{
			Vector3 forceDirection = this.gameObject.transform.position - gravityField.transform.position;
			forceDirection = forceDirection.normalized;

			// ForceMode.Acceleration ignores mass. Push is 50, pull is 52.
			this.rigidbody.AddForce(forceDirection*50, ForceMode.Acceleration);
		}

		else if(isGravityPullEnabled == true && gravityField != null)
		{
			Vector3 forceDirection = gravityField.transform.position - this.gameObject.transform.position;
			forceDirection = forceDirection.normalized;

			this.rigidbody.AddForce(forceDirection*52, ForceMode.Acceleration);
		}
	

		// If the player's horizontal velocity is not as fast as we want it to go, increase it to the minimum.
		if(onPlanet == false)
		if(Mathf.Abs(this.rigidbody.velocity.x) < minVelocity)
		{
			if(this.rigidbody.velocity.x > 0)
			{
				if(this.rigidbody.velocity.x < minVelocity)
				{
					Vector3 newVelocity = this.rigidbody.velocity;
					newVelocity.x = minVelocity;
					this.rigidbody.velocity = newVelocity;
				}
			}
			else if(this.rigidbody.velocity.x < 0)
			{
				if(this.rigidbody.velocity.x > -minVelocity)
				{
					Vector3 newVelocity = this.rigidbody.velocity;
					newVelocity.x = -minVelocity;
					this.rigidbody.velocity = newVelocity;
				}
			}
		}
		// If the player is flying too fast, slow them down and make them go the maximum velocity.
		if(this.rigidbody.velocity.magnitude > maxVelocity)
		{
			Vector3 velocityDirection = this.rigidbody.velocity.normalized;
			velocityDirection *= maxVelocity;
			this.rigidbody.velocity = velocityDirection;
		}


	
	}

	// Since the player is sphere, and only collide with a plane with respect to the Z plane we must detect collisions with a sphere. 
	void OnTriggerEnter(Collider other)
	{
		// Coins, fields and portals are handled even while on a planet. Planets are handled only
		// when off one.
		if(other.tag == "SequenceCoin")
		{
			GameObject coin = other.gameObject;
			// The coin must be a child of an object with a SequenceController.
			SequenceController sequenceController = coin.transform.parent.GetComponent<SequenceController>();
			sequenceController.Hit(coin);
		}
		else if(other.tag == "GravityFieldPush")
		{
			isGravityPushEnabled = true;
			gravityField = other.gameObject;
		}

		else if(other.tag == "GravityFieldPull")
		{
			isGravityPullEnabled = true;
			gravityField = other.gameObject;
		}

		else if(other.tag == "Portal")
		{
			GameObject siblingPortal = other.gameObject.GetComponent<PortalController>().siblingPortal;
			SphereCollider siblingCollider = siblingPortal.transform.GetComponent<SphereCollider>();
			// Sibling radius uses lossyScale.x, so it assumes uniform scale. The player radius is
			// unscaled.
			float siblingColliderRadius = siblingPortal.transform.lossyScale.x * siblingCollider.radius;
			SphereCollider playerCollider =	this.gameObject.transform.GetComponent<SphereCollider>();

			Vector3 teleportPosition = siblingPortal.transform.position;

			Vector3 incomingDirection = this.gameObject.transform.position - other.gameObject.transform.position;
			Vector3 incomingDirectionNormalized = incomingDirection.normalized;
			Vector3 incomingVelocity = this.rigidbody.velocity.normalized;

			Vector3 reflectedDirection = Vector3.Reflect(incomingDirectionNormalized, incomingVelocity);
			// The player is placed on the sibling's rim. A radius of 0.5 at scale 2 plus a player
			// radius of 0.5 gives 1.5 units from its centre.
			reflectedDirection = reflectedDirection.normalized * (siblingColliderRadius + playerCollider.radius) * 1f;
			reflectedDirection.z = 0;
			// The sibling is off for 0.5 s so landing on its rim does not teleport the player
			// straight back.
			siblingCollider.enabled = false;
			StartCoroutine(EnableCollider(siblingCollider, 0.5f));
			this.gameObject.transform.position = teleportPosition + reflectedDirection;
			LeanTween.dispatchEvent((int)EventTypes.ZOOM);
		}

		else if(onPlanet == false)
		{
			// If the Player collides with a Blue Planet or a Purple Planet, they become fixed in orbit around these planets.
			if(other.tag == "BluePlanet" || other.tag == "PurplePlanet")
			{
				onPlanet = true;
				GameState.Instance.onPlanet = true;

				// Landing after the last allowed jump ends the game.
				if(counterMessageController.limitedJumps > 0)
				if(counterMessageController.jumps == counterMessageController.limitedJumps)
				{
					LeanTween.dispatchEvent(EventKey.GAME_OVER);

				}


				// Disable gravity for the player. 
				this.rigidbody.useGravity = false;
				
				// We don't want to player to stop on another planet's surface.
				this.rigidbody.detectCollisions = false;

				this.rigidbody.velocity = Vector3.zero;
				this.rigidbody.angularVelocity = Vector3.zero;

				this.rigidbody.isKinematic = true;	// Making the rigidbody kinematic STOPS the player from moving, but still allows them to move with whatever they are parented to.

				// Calculate based on planet's sphere collider and scale as well as player's sphere collider and scale where and where the player must be placed to "orbit" the planet.
				SphereCollider planetSphereCollider = other.gameObject.transform.GetComponent<SphereCollider>();
				// Planet radius is scaled by lossyScale.x. The player radius below is not.
				float planetRadius = planetSphereCollider.radius * other.gameObject.transform.lossyScale.x;

				SphereCollider playerSphereCollider = this.gameObject.transform.GetComponent<SphereCollider>();
				float playerRadius = playerSphereCollider.radius;
				
				// Collider radius between the planet and player should be 1.01 the size of the distance between the player and the planet for the orbiting to work. 
				// This is just a scaling number I found worked best over testing.
				float expectedDistanceBetweenColliders = (planetRadius + playerRadius)*1.01f;

				float currentDistanceBetweenColliders = Vector3.Distance(this.gameObject.transform.position, other.transform.position);
				// Negative pushes the player inward. With radii 1 and 0.25, expected is 1.2625,
				// and at 1.1 the player moves out 0.1625.
				float distanceToCorrect = expectedDistanceBetweenColliders - currentDistanceBetweenColliders;

				// If the centres coincide, the normalized direction is zero and no correction is
				// applied.
				Vector3 collisionDirection = this.gameObject.transform.position - other.gameObject.transform.position;
				Vector3 collisionDirectionCorrectedLength = collisionDirection.normalized * distanceToCorrect; 

				this.gameObject.transform.position = this.gameObject.transform.position + collisionDirectionCorrectedLength;

				this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, 0);
				// planetExplosion must be assigned.
				var explosion = Instantiate(planetExplosion) as GameObject;
				var planetExplosionPos = this.gameObject.transform.position;
				planetExplosionPos.z = 10;
				explosion.transform.position = planetExplosionPos;
				

				// To make the player move along with the planet, we need to parent the player object to the planet.
				this.gameObject.transform.parent = other.transform;

				LeanTween.dispatchEvent((int)EventTypes.JUMP);
			}
		}
	}


	void OnTriggerExit(Collider other)
	{
		if(other.tag == "GravityFieldPush")
		{
			isGravityPushEnabled = false;
			gravityField = null;
		}

		else if(other.tag == "GravityFieldPull")
		{
			isGravityPullEnabled = false;
			gravityField = null;
		}
	}

	/// <summary>
	/// A null collider ends at once without waiting.
	/// </summary>
	public static IEnumerator EnableCollider(Collider collider, float waitTime)
	{
		Debug.Log("In Coroutine.");
		if(collider != null)
		{
			Debug.Log("Start Coroutine.");
			yield return new WaitForSeconds(waitTime);
			collider.enabled = true;
			Debug.Log("End Coroutine.");
		}
	}
	

	/// <summary>
	/// Creates the segment. The Vertices MUST BE listed in clockwise order.
	/// </summary>
	/// <param name="center">Center.</param>
	/// <param name="vert1">Vert1.</param>
	/// <param name="vert2">Vert2.</param>
	/// <param name="vert3">Vert3.</param>
	/// <param name="vert4">Vert4.</param>
	void createSegment(Vector3 center, Vector3 vert1, Vector3 vert2, Vector3 vert3, Vector3 vert4, float lifespan)
	{
		// Vertices are relative to center, which becomes the segment position. There is no fade,
		// only Destroy after lifespan.
		Mesh mesh = new Mesh();
		
		Vector3[] vertices = new Vector3[4];
		Vector2[] UVs = new Vector2[4];
		// Two triangles share the edge between vertices 1 and 2. Their winding decides which side
		// faces the camera.
		int[] tris = new int[] { 0, 1, 2, 2, 1, 3 };
		vertices[0] = vert1;
		vertices[1] = vert2;
		vertices[2] = vert3;
		vertices[3] = vert4;
		
		
		UVs[0] = new Vector2(0, 1);
		UVs[1] = new Vector2(1, 1);
		UVs[2] = new Vector2(0, 0);
		UVs[3] = new Vector2(1, 0);
		
		mesh.vertices = vertices;
		mesh.triangles = tris;
		mesh.uv = UVs;
		mesh.RecalculateNormals();
		
		
		GameObject segment = new GameObject("Quad");
		segment.AddComponent<MeshFilter>().mesh = mesh;
		segment.AddComponent<MeshRenderer>();
		segment.renderer.material = tailColor;
		segment.transform.position = center;
		segment.layer = LayerMask.NameToLayer("Ambient");

		Destroy(segment, lifespan);
		Destroy(mesh, lifespan);
	}
}
