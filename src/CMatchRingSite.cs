/*
 * Steers an AI horse on the ring track with the same per-frame loop as the line track. Update
 * clears the direction mask, the run-state machine picks a heading and a speed mode, and
 * ForwardMove advances the horse. The forward state builds the inner/outer/horse-ahead mask and
 * lets DecideDirection choose the next state. Unlike the line version, lane edges come from the
 * horse's field-bound checks, and the transition state realigns to a straight heading or to the
 * curve tangent depending on where the horse is.
 */
using UnityEngine;
public class CMatchRingSite : CMatchModel
{
	private const float FACTOR = 0f;

	private EuOperateDir m_euOpDir;

	private float fTimeUpdate;

	private Vector2 vtObjPos;

	private Vector3 vtLeftArmPos;

	private Vector3 vtRightArmPos;

	private Vector3 vtTmpToObs;

	private Vector3 vtTmpArm;

	private float targetAngle;

	private CManagerPool oMagPool;

	private float frontHorseSpeed;

	private Vector3 vtTargetPos;

	private EuToolName toolName;

	private Vector3 vtCurObsPos;

	public CMatchRingSite(CHorse oHorse, Transform transform) : base(oHorse, transform)
	{
		// Cached pool used by DealForwardState to look up the nearest obstacle each forward frame.
		this.oMagPool = CManagerPool.GetInstance();
	}

	public override void Update()
	{
		// The mask starts at zero every frame; only DealForwardState adds to it.
		this.m_iOperDirCal = 0;
		this.fTimeUpdate -= Time.deltaTime;
		this.StateMechine();
		this.ForwardMove();
	}

	private void StateMechine()
	{
		switch (this.m_euRunState)
		{
		case CMatchModel.EuRunState.enum_run_state_forward:
			this.m_euSpeedState = CMatchModel.EuSpeedState.enum_speed_add;
			this.DealForwardState();
			break;
		case CMatchModel.EuRunState.enum_run_state_left:
			this.m_euSpeedState = CMatchModel.EuSpeedState.enum_speed_keep;
			this.DealRunLeftState();
			break;
		case CMatchModel.EuRunState.enum_run_state_right:
			this.m_euSpeedState = CMatchModel.EuSpeedState.enum_speed_keep;
			this.DealRunRightState();
			break;
		case CMatchModel.EuRunState.enum_run_state_easy:
			this.m_euSpeedState = CMatchModel.EuSpeedState.enum_speed_decrement;
			// The easy state lasts one frame, applying deceleration once before forward
			// re-evaluates.
			this.m_euRunState = CMatchModel.EuRunState.enum_run_state_forward;
			break;
		case CMatchModel.EuRunState.enum_run_state_transition:
			this.m_euSpeedState = CMatchModel.EuSpeedState.enum_speed_add;
			this.DealTransitionState();
			break;
		case CMatchModel.EuRunState.enum_run_state_to_target:
			this.m_euSpeedState = CMatchModel.EuSpeedState.enum_speed_keep;
			this.DealRunToTarget();
			break;
		}
		// Applies the speed mode after the handler; the keep mode used while turning changes
		// nothing.
		switch (this.m_euSpeedState)
		{
		case CMatchModel.EuSpeedState.enum_speed_add:
			this.Pump();
			break;
		case CMatchModel.EuSpeedState.enum_speed_decrement:
			this.m_objHorse.DecreaseSpeed();
			break;
		case CMatchModel.EuSpeedState.enum_speed_keep:
			break;
		}
	}

	private void DealForwardState()
	{
		this.AdjustDirection();
		this.m_euAvoidTarget = CMatchModel.EuAvoidTarget.enum_avoid_none;
		this.toolName = EuToolName.enum_default;
		// Obstacle kind and arm positions come back through out and ref and feed
		// CheckToolInTarget.
		this.vtCurObsPos = this.oMagPool.FindNearPosOfObs(base.transform.forward, base.transform.position, out this.toolName, ref this.vtLeftArmPos, ref this.vtRightArmPos);
		// Adds 1 when the inner strip is free, 4 when IsForwardWithHorse is true, and 2 when the
		// outer strip is free.
		if (this.IsToInner())
		{
			this.m_iOperDirCal++;
		}
		if (this.IsForwardWithHorse(out this.frontHorseSpeed))
		{
			this.m_iOperDirCal += 4;
		}
		if (this.IsToOuter())
		{
			this.m_iOperDirCal += 2;
		}
		this.DecideDirection();
	}

	private void DealRunToTarget()
	{
		Vector3 vtToTarget = (this.vtTargetPos - base.transform.position).normalized;
		vtToTarget.y = 0f;
		float angleToTarget = Vector3.Angle(base.transform.forward, vtToTarget.normalized);
		// A target more than 90 degrees off is treated as passed and avoidance stops.
		if (angleToTarget > 90f)
		{
			this.m_euRunState = CMatchModel.EuRunState.enum_run_state_forward;
			this.m_objHorse.m_bAvoidWoodWall = false;
		}
		if (this.m_objHorse.m_bJump)
		{
			this.m_euRunState = CMatchModel.EuRunState.enum_run_state_transition;
			this.m_objHorse.m_bAvoidWoodWall = false;
		}
		if (angleToTarget > 3f)
		{
			// The factor is 3 times the seconds since avoidance began, clamped by Lerp. For
			// example, 0.2 s turns 60 percent of the way.
			base.transform.forward = Vector3.Lerp(base.transform.forward, vtToTarget.normalized, 3f * (Time.time - this.m_objHorse.m_fStartAvoidWallTime));
		}
		// The angle is measured before this frame's turn. It ends on alignment under 1 degree, on
		// the target falling behind, or within 2 units.
		if (angleToTarget < 1f || Vector3.Dot(base.transform.forward, vtToTarget.normalized) < 0f || this.GetDis(base.transform.position, this.vtTargetPos) < 2f)
		{
			this.m_euRunState = CMatchModel.EuRunState.enum_run_state_transition;
			this.m_objHorse.m_bAvoidWoodWall = false;
			// Starts the clock for the transition lerp.
			this.m_objHorse.m_fStartRotateTime = Time.time;
		}
	}

	private float GetDis(Vector3 horsePos, Vector3 targetPos)
	{
		// Horizontal distance that ignores y. For example, (6, 1, 8) to the origin gives 10.
		return Mathf.Sqrt((horsePos.x - targetPos.x) * (horsePos.x - targetPos.x) + (horsePos.z - targetPos.z) * (horsePos.z - targetPos.z));
	}

	private bool ExistOtherHorseAroundMyself()
	{
		for (int i = 0; i < CommonData.m_iHorseCount; i++)
		{
			if (i != this.m_objHorse.m_oHorseEntity.m_iId)
			{
				// Squared distance below 15 means another horse within about 3.87 units on the x-z
				// plane.
				if (this.CalSquareOfData(base.transform.position.x - GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x) + this.CalSquareOfData(base.transform.position.z - GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z) < 15f)
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool CheckToolInTarget()
	{
		// An odd mask means the inner strip was free, which steers a vertical obstacle toward the
		// left arm.
		int iOperDirCal = this.m_iOperDirCal;
		this.vtTargetPos = this.vtCurObsPos;
		bool result = true;
		switch (this.toolName)
		{
		case EuToolName.enum_obstVertical:
			// Vertical obstacles count only inside rectForward.
			if (Quar.IsInRect(this.rectForward, this.vtCurObsPos.x, this.vtCurObsPos.z))
			{
				this.m_objHorse.m_fStartAvoidWallTime = Time.time;
				if (iOperDirCal % 2 == 1)
				{
					this.vtTargetPos = this.vtLeftArmPos;
				}
				else
				{
					this.vtTargetPos = this.vtRightArmPos;
				}
			}
			else
			{
				result = false;
			}
			break;
		case EuToolName.enum_obstWoodWall:
			if (this.m_objHorse.m_bAvoidWoodWall)
			{
				this.m_objHorse.m_fStartAvoidWallTime = Time.time;
				// The nearer arm is chosen, falling back to the other arm when the nearer one is
				// Vector3.zero.
				if (Vector3.Distance(this.vtLeftArmPos, base.transform.position) < Vector3.Distance(this.vtRightArmPos, base.transform.position))
				{
					if (this.vtLeftArmPos != Vector3.zero)
					{
						this.vtTargetPos = this.vtLeftArmPos;
					}
					else
					{
						this.vtTargetPos = this.vtRightArmPos;
					}
				}
				else if (this.vtRightArmPos != Vector3.zero)
				{
					this.vtTargetPos = this.vtRightArmPos;
				}
				else
				{
					this.vtTargetPos = this.vtLeftArmPos;
				}
			}
			else
			{
				result = false;
			}
			break;
		case EuToolName.enum_obstHorizon:
		case EuToolName.enum_obstCross:
			if (this.m_objHorse.m_bAvoidWoodWall && !this.m_objHorse.m_bJump)
			{
				// One second of head start makes the DealRunToTarget lerp factor at least 3, so
				// the first turn is complete.
				this.m_objHorse.m_fStartAvoidWallTime = Time.time - 1f;
				float disToLeftArm = Vector3.Distance(base.transform.position, this.vtLeftArmPos);
				float disToRightArm = Vector3.Distance(base.transform.position, this.vtRightArmPos);
				float disToObs = Vector3.Distance(base.transform.position, this.vtCurObsPos);
				// All comparisons are strict; on a tie the target stays the obstacle position set
				// above.
				if (disToObs < disToLeftArm && disToObs < disToRightArm)
				{
					this.vtTargetPos = this.vtCurObsPos;
				}
				else if (disToLeftArm < disToObs && disToLeftArm < disToRightArm)
				{
					this.vtTargetPos = this.vtLeftArmPos;
				}
				else if (disToRightArm < disToObs && disToRightArm < disToLeftArm)
				{
					this.vtTargetPos = this.vtRightArmPos;
				}
			}
			else
			{
				result = false;
			}
			break;
		case EuToolName.enum_obstLongFence:
		case EuToolName.enum_obstWater:
		case EuToolName.enum_obstSand:
		case EuToolName.enum_obstLongWater:
		case EuToolName.enum_default:
			// These obstacle kinds never produce a to-target move.
			result = false;
			break;
		}
		return result;
	}

	private void DecideDirection()
	{
		bool toolInTarget = false;
		if (this.toolName != EuToolName.enum_default)
		{
			toolInTarget = this.CheckToolInTarget();
		}
		bool canGoLeft = true;
		bool canGoRight = true;
		float disToCenter;
		// The straight section ends at m_fHalfStraFieldLen. Past it, distance comes from
		// Quar.GetDisToCenter, otherwise from |x|.
		if (Mathf.Abs(base.transform.position.z) > CommonData.m_fHalfStraFieldLen)
		{
			disToCenter = Quar.GetDisToCenter(base.transform.position.x, base.transform.position.z);
		}
		else
		{
			disToCenter = Mathf.Abs(base.transform.position.x);
		}
		// Above 125 only left is allowed, below 118 only right, and between them both, so at least
		// one flag stays true.
		if (disToCenter > 125f)
		{
			canGoLeft = true;
			canGoRight = false;
		}
		else if (disToCenter < 118f)
		{
			canGoRight = true;
			canGoLeft = false;
		}
		switch (this.m_iOperDirCal)
		{
		case 0:
			// Mask 0: the horse slows for one frame via the easy state if it is faster than
			// frontHorseSpeed.
			if (this.m_objHorse.m_fCurSpeed > this.frontHorseSpeed)
			{
				this.m_euRunState = CMatchModel.EuRunState.enum_run_state_easy;
				return;
			}
			return;
		case 1:
			if (toolInTarget)
			{
				this.m_euRunState = CMatchModel.EuRunState.enum_run_state_to_target;
				return;
			}
			// Saves the heading that DealRunLeftState compares against to limit the turn.
			this.vtOriForward = base.transform.forward;
			this.vtOriRight = base.transform.right;
			this.m_euRunState = CMatchModel.EuRunState.enum_run_state_left;
			return;
		case 2:
			if (toolInTarget)
			{
				this.m_euRunState = CMatchModel.EuRunState.enum_run_state_to_target;
				return;
			}
			this.vtOriForward = base.transform.forward;
			this.vtOriRight = base.transform.right;
			this.m_euRunState = CMatchModel.EuRunState.enum_run_state_right;
			return;
		case 3:
			if (toolInTarget)
			{
				this.m_euRunState = CMatchModel.EuRunState.enum_run_state_to_target;
				return;
			}
			this.vtOriForward = base.transform.forward;
			this.vtOriRight = base.transform.right;
			// Left wins in case 3 unless the band check left only right allowed.
			if (canGoLeft)
			{
				this.m_euRunState = CMatchModel.EuRunState.enum_run_state_left;
				return;
			}
			if (canGoRight)
			{
				this.m_euRunState = CMatchModel.EuRunState.enum_run_state_right;
				return;
			}
			return;
		case 4:
			// A horse is ahead and both sides are blocked, so the horse stays in forward.
			this.m_euRunState = CMatchModel.EuRunState.enum_run_state_forward;
			return;
		case 5:
			// Masks 5 to 7 change state only for an obstacle target.
			if (toolInTarget)
			{
				this.m_euRunState = CMatchModel.EuRunState.enum_run_state_to_target;
				return;
			}
			return;
		case 6:
			if (toolInTarget)
			{
				this.m_euRunState = CMatchModel.EuRunState.enum_run_state_to_target;
				return;
			}
			return;
		case 7:
			if (toolInTarget)
			{
				this.m_euRunState = CMatchModel.EuRunState.enum_run_state_to_target;
				return;
			}
			return;
		default:
			return;
		}
	}

	private bool IsInObsLeftSide(Vector2 vtleft, Vector2 vtRight)
	{
		// True when the squared distance to vtleft is no greater than to vtRight; the vectors' y
		// is compared with the horse's z. Example: horse at the origin, left (1, 0), right (3, 0)
		// gives 1 - 9 = -8, so true. A tie also gives true.
		return !(this.CalSquareOfData(base.transform.position.x - vtleft.x) + this.CalSquareOfData(base.transform.position.z - vtleft.y) - (this.CalSquareOfData(base.transform.position.x - vtRight.x) + this.CalSquareOfData(base.transform.position.z - vtRight.y)) > 0f);
	}

	private float CalSquareOfData(float data)
	{
		return data * data;
	}

	private void DealTransitionState()
	{
		// Seconds since m_fStartRotateTime; Lerp clamps them, so the full realignment takes at
		// most one second.
		float t = Time.time - this.m_objHorse.m_fStartRotateTime;
		if (Mathf.Abs(base.transform.position.z) < CommonData.m_fHalfStraFieldLen)
		{
			// On the straight section the target yaw is 0 when x is positive, otherwise 180.
			if (base.transform.position.x > 0f)
			{
				base.transform.rotation = Quaternion.Lerp(base.transform.rotation, Quaternion.Euler(new Vector3(0f, 0f, 0f)), t);
			}
			else
			{
				base.transform.rotation = Quaternion.Lerp(base.transform.rotation, Quaternion.Euler(new Vector3(0f, 180f, 0f)), t);
			}
			if (this.CheckOfStra())
			{
				this.m_euRunState = CMatchModel.EuRunState.enum_run_state_forward;
			}
		}
		else
		{
			// On a curve the centre is (0, +halfLen) or (0, -halfLen), matching the sign of z.
			float centerX = 0f;
			float centerZ = CommonData.m_fHalfStraFieldLen;
			if (base.transform.position.z < 0f)
			{
				centerZ = -centerZ;
			}
			Vector3 vtFromCenter = new Vector3(base.transform.position.x - centerX, base.transform.position.y, base.transform.position.z - centerZ);
			float turnAngle = Vector3.Angle(base.transform.forward, vtFromCenter);
			// Subtracting 90 gives the offset from the tangent. For example, an angle of 120 gives
			// 30, one of 90 gives 0, and one of 60 gives -30.
			turnAngle -= 90f;
			// CheckCurve can end the transition, but the rotation below is still applied in this
			// frame.
			if (this.CheckCurve(turnAngle))
			{
				this.m_euRunState = CMatchModel.EuRunState.enum_run_state_forward;
			}
			// The target yaw is the current local yaw plus the offset; pitch and roll are kept.
			Quaternion targetRotation = Quaternion.Euler(base.transform.eulerAngles.x, base.transform.localEulerAngles.y + turnAngle, base.transform.localEulerAngles.z);
			base.transform.rotation = Quaternion.Lerp(base.transform.rotation, targetRotation, t);
		}
	}

	private void DealRunLeftState()
	{
		// Leaving the inner field bound ends the turn. The rotate clock restarts so the transition
		// lerp begins at 0.
		if (!this.m_objHorse.IsInnerBoundOfField(base.transform.position.x, base.transform.position.z))
		{
			this.m_euRunState = CMatchModel.EuRunState.enum_run_state_transition;
			this.m_objHorse.m_fStartRotateTime = Time.time;
		}
		else
		{
			// Turns left by angle each frame until the heading is 2 * angle away from the saved
			// forward.
			if (Vector3.Angle(base.transform.forward, this.vtOriForward) < 2f * this.angle)
			{
				this.m_objHorse.Left(base.transform, this.angle);
			}
			if (!this.IsForwardRotate())
			{
				this.m_euRunState = CMatchModel.EuRunState.enum_run_state_transition;
				this.m_objHorse.m_fStartRotateTime = Time.time;
			}
		}
	}

	private void DealRunRightState()
	{
		// Leaving the outer field bound ends the right turn and restarts the rotate clock.
		if (!this.m_objHorse.IsOuterBoundOfField(base.transform.position.x, base.transform.position.z))
		{
			this.m_euRunState = CMatchModel.EuRunState.enum_run_state_transition;
			this.m_objHorse.m_fStartRotateTime = Time.time;
		}
		else
		{
			// Turns right by angle until 2 * angle from the saved heading.
			if (Vector3.Angle(base.transform.forward, this.vtOriForward) < this.angle * 2f)
			{
				this.m_objHorse.Right(base.transform, this.angle);
			}
			if (!this.IsForwardRotate())
			{
				this.m_euRunState = CMatchModel.EuRunState.enum_run_state_transition;
				this.m_objHorse.m_fStartRotateTime = Time.time;
			}
		}
	}

	private bool IsForwardWithObsRotate()
	{
		return false;
	}
}
