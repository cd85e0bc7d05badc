/*
 * Steers an AI horse on the straight-line track one frame at a time. Update clears the direction
 * mask, runs the run-state machine, then lets the base ForwardMove advance the horse. In the
 * forward state the horse asks the obstacle pool for the nearest obstacle ahead and sums three
 * probes into m_iOperDirCal: 1 if the inner strip is free, 2 if the outer strip is free, 4 if
 * IsForwardWithHorse is true. DecideDirection maps that mask, plus any obstacle worth steering at,
 * to the next state. The left, right and to-target states turn the horse until a limit is hit,
 * then hand over to the transition state, which straightens the heading and returns to forward.
 */
using UnityEngine;
public class CMatchLineSite : CMatchModel
{
	private const float FACTOR = 0f;

	private EuOperateDir m_euOpDir;

	private float fTimeUpdate;

	private Vector3 vtObjPos;

	private Vector3 vtLeftArmPos;

	private Vector3 vtRightArmPos;

	private Vector3 vtTmpToObs;

	private Vector3 vtTmpArm;

	/// <summary>
	/// Degrees that DealLeftSideOfObs and DealRightSideOfObj reset to 15 and use as the threshold
	/// that ends their side-step.
	/// </summary>
	private float avoidAngle = 15f;

	private float targetAngle;

	private CManagerPool oMagPool;

	/// <summary>
	/// Point the horse steers at in the to-target state; CheckToolInTarget writes it and
	/// DealRunToTarget reads it.
	/// </summary>
	private Vector3 vtTargetPos;

	/// <summary>
	/// Kind of the nearest obstacle ahead, written by FindNearPosOfObs. enum_default makes
	/// DecideDirection skip CheckToolInTarget.
	/// </summary>
	private EuToolName toolName;

	/// <summary>
	/// Written by IsForwardWithHorse. When the mask is 0, the horse slows down whenever its own
	/// speed is above this value.
	/// </summary>
	private float frontHorseSpeed;

	private Vector3 vtCurObsPos;

	/// <summary>
	/// Inner x limit. Once x - 2.18 is at or below 114.5 (x at or below 116.68), the horse may not
	/// move further inward.
	/// </summary>
	private float fMinNearStraDis = 114.5f;

	public CMatchLineSite(CHorse oHorse, Transform transform) : base(oHorse, transform)
	{
		// The pool instance is cached here because DealForwardState queries it every forward
		// frame.
		this.oMagPool = CManagerPool.GetInstance();
	}

	public override void Update()
	{
		// The mask is rebuilt from zero each frame. Only DealForwardState adds bits, so in every
		// other state it stays 0.
		this.m_iOperDirCal = 0;
		this.fTimeUpdate -= Time.deltaTime;
		// The state handler must set the heading and the speed mode before ForwardMove moves the
		// horse with them.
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
			// The easy state lasts one frame: it selects deceleration and goes straight back to
			// forward, so the next frame re-evaluates.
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
		// The speed mode chosen above is applied here. Keep leaves the speed unchanged, which is
		// what every turning state selects.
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

	private void DealLeftSideOfObs()
	{
		this.avoidAngle = 15f;
		// With no left arm recorded (still Vector3.zero), the horse aims the arm vector at the
		// object itself and turns right by angle.
		if (this.vtLeftArmPos == Vector3.zero)
		{
			this.vtTmpArm.x = this.vtObjPos.x - base.transform.position.x;
			this.vtTmpArm.y = 0f;
			this.vtTmpArm.z = this.vtObjPos.z - base.transform.position.z;
			this.m_objHorse.Right(base.transform, this.angle);
		}
		else
		{
			this.vtTmpArm.x = this.vtLeftArmPos.x - base.transform.position.x;
			this.vtTmpArm.y = 0f;
			this.vtTmpArm.z = this.vtLeftArmPos.y - base.transform.position.z;
			this.vtTmpToObs.x = this.vtObjPos.z - base.transform.position.x;
			this.vtTmpToObs.y = base.transform.position.y;
			this.vtTmpToObs.z = this.vtObjPos.y - base.transform.position.z;
			// Quaternion.Lerp with 2 * deltaTime closes a fixed share of the remaining rotation
			// each frame; at 60 fps that is about 3.3 percent.
			base.transform.rotation = Quaternion.Lerp(base.transform.rotation, Quaternion.LookRotation(this.vtTmpToObs), 2f * Time.deltaTime);
		}
		// The side-step ends as soon as the forward direction is more than avoidAngle (15 degrees)
		// away from the arm vector.
		if (Vector3.Angle(base.transform.forward, this.vtTmpArm) > this.avoidAngle)
		{
			this.m_euRunState = CMatchModel.EuRunState.enum_run_state_transition;
		}
	}

	private void DealRightSideOfObj()
	{
		this.avoidAngle = 15f;
		if (this.vtLeftArmPos == Vector3.zero)
		{
			this.vtTmpArm.x = this.vtObjPos.x - base.transform.position.x;
			this.vtTmpArm.y = 0f;
			this.vtTmpArm.z = this.vtObjPos.y - base.transform.position.z;
			this.m_objHorse.Left(base.transform, this.angle);
		}
		else
		{
			this.vtTmpArm.x = this.vtRightArmPos.x - base.transform.position.x;
			this.vtTmpArm.y = 0f;
			this.vtTmpArm.z = this.vtRightArmPos.y - base.transform.position.z;
			this.vtTmpToObs.x = this.vtObjPos.x - base.transform.position.x;
			this.vtTmpToObs.y = base.transform.position.y;
			this.vtTmpToObs.z = this.vtObjPos.y - base.transform.position.z;
			base.transform.rotation = Quaternion.Lerp(base.transform.rotation, Quaternion.LookRotation(this.vtTmpToObs), 2f * Time.deltaTime);
		}
		if (Vector3.Angle(base.transform.forward, this.vtTmpArm) > this.avoidAngle)
		{
			this.m_euRunState = CMatchModel.EuRunState.enum_run_state_transition;
		}
	}

	private void DealForwardState()
	{
		this.AdjustDirection();
		// The avoid target is cleared each frame, so it is enum_avoid_horse only if IsToInner or
		// IsToOuter finds a horse in this frame.
		this.m_euAvoidTarget = CMatchModel.EuAvoidTarget.enum_avoid_none;
		this.toolName = EuToolName.enum_default;
		// Fills the obstacle kind and both arm positions through out and ref, and returns the
		// obstacle position.
		this.vtCurObsPos = this.oMagPool.FindNearPosOfObs(base.transform.forward, base.transform.position, out this.toolName, ref this.vtLeftArmPos, ref this.vtRightArmPos);
		// Bit values: inner free adds 1, horse ahead adds 4, outer free adds 2. For example, inner
		// and outer free with no horse ahead gives 3.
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

	private bool CheckToolInTarget()
	{
		// The mask is read here, after DealForwardState has finished it. An odd value means the
		// inner strip was free.
		int iOperDirCal = this.m_iOperDirCal;
		// The obstacle itself is the default target. It stays the target when the horizon/cross
		// branch below finds a tie.
		this.vtTargetPos = this.vtCurObsPos;
		bool result = true;
		switch (this.toolName)
		{
		case EuToolName.enum_obstVertical:
			// A vertical obstacle only counts when it lies inside rectForward.
			if (Quar.IsInRect(this.rectForward, this.vtCurObsPos.x, this.vtCurObsPos.z))
			{
				this.m_objHorse.m_fStartAvoidWallTime = Time.time;
				// Example: a mask of 3 or 7 is odd, so the horse heads for the left arm. A mask of
				// 2 or 6 sends it to the right arm.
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
				// The nearer arm is chosen. If that arm is Vector3.zero, the other arm is used
				// instead.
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
				// Starting the clock one second early makes the lerp factor in DealRunToTarget at
				// least 3. Lerp clamps that to 1, so the horse faces the target on the first
				// frame.
				this.m_objHorse.m_fStartAvoidWallTime = Time.time - 1f;
				float disToLeftArm = Vector3.Distance(base.transform.position, this.vtLeftArmPos);
				float disToRightArm = Vector3.Distance(base.transform.position, this.vtRightArmPos);
				float disToObs = Vector3.Distance(base.transform.position, this.vtCurObsPos);
				// All comparisons are strict. On any tie, no branch matches and the target stays
				// the obstacle position.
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
			// These obstacle kinds never lead to the to-target state.
			result = false;
			break;
		}
		// A tool name not listed in the switch leaves result true, with the obstacle position as
		// the target.
		return result;
	}

	private void DecideDirection()
	{
		bool toolInTarget = false;
		if (this.toolName != EuToolName.enum_default)
		{
			toolInTarget = this.CheckToolInTarget();
		}
		bool canTurnLeft = true;
		bool canTurnRight = true;
		float disToCenter;
		// Beyond |z| = 130 the distance comes from Quar.GetDisToCenter; inside that band it is
		// simply |x|.
		if (Mathf.Abs(base.transform.position.z) > 130f)
		{
			disToCenter = Quar.GetDisToCenter(base.transform.position.x, base.transform.position.z);
		}
		else
		{
			disToCenter = Mathf.Abs(base.transform.position.x);
		}
		// Bands: above 125 only left is allowed, below 118 only right, and from 118 to 125 both.
		// At least one flag is therefore always true.
		if (disToCenter > 125f)
		{
			canTurnLeft = true;
			canTurnRight = false;
		}
		else if (disToCenter < 118f)
		{
			canTurnRight = true;
			canTurnLeft = false;
		}
		// Cases follow the mask bits: 1 inner free, 2 outer free, 4 horse ahead.
		switch (this.m_iOperDirCal)
		{
		case 0:
			// Neither side is free and IsForwardWithHorse is false. The horse eases off only if it
			// is faster than frontHorseSpeed.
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
			// The current axes are saved as the reference that DealRunLeftState measures its turn
			// against.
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
			// Left is preferred. Right is chosen only when the band check ruled out left (distance
			// below 118).
			if (canTurnLeft)
			{
				this.m_euRunState = CMatchModel.EuRunState.enum_run_state_left;
				return;
			}
			if (canTurnRight)
			{
				this.m_euRunState = CMatchModel.EuRunState.enum_run_state_right;
				return;
			}
			return;
		case 4:
			// A horse is ahead and both strips are blocked, so the horse keeps going forward.
			this.m_euRunState = CMatchModel.EuRunState.enum_run_state_forward;
			return;
		// For masks 5 to 7 only an obstacle target changes the state; otherwise the horse stays in
		// forward.
		case 5:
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

	private void DealRunToTarget()
	{
		// y is zeroed after normalizing, so the vector may be shorter than 1. It is normalized
		// again before each use.
		Vector3 dirToTarget = (this.vtTargetPos - base.transform.position).normalized;
		dirToTarget.y = 0f;
		float angleToTarget = Vector3.Angle(base.transform.forward, dirToTarget.normalized);
		// A target more than 90 degrees off means the horse has passed it, so avoidance is
		// cancelled.
		if (angleToTarget > 90f)
		{
			this.m_euRunState = CMatchModel.EuRunState.enum_run_state_forward;
			this.m_objHorse.m_bAvoidWoodWall = false;
		}
		// A jump overrides the check above. Any later assignment in this method wins over an
		// earlier one.
		if (this.m_objHorse.m_bJump)
		{
			this.m_euRunState = CMatchModel.EuRunState.enum_run_state_transition;
			this.m_objHorse.m_bAvoidWoodWall = false;
		}
		if (angleToTarget > 3f)
		{
			// The lerp factor grows with time since avoidance started. For example, 0.1 s gives
			// 0.3, and from about 0.33 s the forward snaps to the target direction.
			base.transform.forward = Vector3.Lerp(base.transform.forward, dirToTarget.normalized, 3f * (Time.time - this.m_objHorse.m_fStartAvoidWallTime));
		}
		// The test uses the angle measured before this frame's turn. It ends on alignment under 1
		// degree, on the target falling behind, or within 2 units.
		if (angleToTarget < 1f || Vector3.Dot(base.transform.forward, dirToTarget.normalized) < 0f || this.GetDis(base.transform.position, this.vtTargetPos) < 2f)
		{
			this.m_euRunState = CMatchModel.EuRunState.enum_run_state_transition;
			this.m_objHorse.m_bAvoidWoodWall = false;
			// Starts the clock that DealTransitionState uses as its lerp factor.
			this.m_objHorse.m_fStartRotateTime = Time.time;
		}
	}

	private float GetDis(Vector3 horsePos, Vector3 targetPos)
	{
		// Distance in the x-z plane, ignoring height. For example, (3, 9, 4) to the origin gives
		// 5.
		return Mathf.Sqrt((horsePos.x - targetPos.x) * (horsePos.x - targetPos.x) + (horsePos.z - targetPos.z) * (horsePos.z - targetPos.z));
	}

	private bool ExistOtherHorseAroundMyself()
	{
		for (int i = 0; i < CommonData.m_iHorseCount; i++)
		{
			if (i != this.m_objHorse.m_oHorseEntity.m_iId)
			{
				// Compares squared distance with 25, so another horse within 5 units on the x-z
				// plane counts as near.
				if (this.CalSquareOfData(base.transform.position.x - GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x) + this.CalSquareOfData(base.transform.position.z - GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z) < 25f)
				{
					return true;
				}
			}
		}
		return false;
	}

	private float CalSquareOfData(float data)
	{
		return data * data;
	}

	private void DealTransitionState()
	{
		// t is the number of seconds since m_fStartRotateTime. Lerp clamps it, so after one second
		// the rotation is fully reset to face +z.
		float t = Time.time - this.m_objHorse.m_fStartRotateTime;
		base.transform.rotation = Quaternion.Lerp(base.transform.rotation, Quaternion.Euler(new Vector3(0f, 0f, 0f)), t);
		if (this.CheckOfStra())
		{
			this.m_euRunState = CMatchModel.EuRunState.enum_run_state_forward;
		}
	}

	private void DealRunLeftState()
	{
		// At the inner limit the turn is abandoned and the horse straightens.
		if (base.transform.position.x - 2.18f <= this.fMinNearStraDis)
		{
			this.m_euRunState = CMatchModel.EuRunState.enum_run_state_transition;
		}
		else
		{
			// Keeps turning left by angle each frame until the heading is 2 * angle away from the
			// saved forward.
			if (Vector3.Angle(base.transform.forward, this.vtOriForward) < 2f * this.angle)
			{
				this.m_objHorse.Left(base.transform, this.angle);
			}
			// Once IsForwardRotate reports false, the horse straightens out.
			if (!this.IsForwardRotate())
			{
				this.m_euRunState = CMatchModel.EuRunState.enum_run_state_transition;
			}
		}
	}

	private void DealRunRightState()
	{
		// Outer limit: x + 1.68 above 127.1, that is x above 125.42.
		if (base.transform.position.x + 1.6800001f > 127.1f)
		{
			this.m_euRunState = CMatchModel.EuRunState.enum_run_state_transition;
		}
		else
		{
			if (Vector3.Angle(base.transform.forward, this.vtOriForward) < this.angle * 2f)
			{
				this.m_objHorse.Right(base.transform, this.angle);
			}
			if (!this.IsForwardRotate())
			{
				this.m_euRunState = CMatchModel.EuRunState.enum_run_state_transition;
			}
		}
	}

	public void AdjustDirection()
	{
		this.CheckAngle(1);
	}

	protected bool IsToInner()
	{
		// Uses the same inner limit as DealRunLeftState, so the inner side is never reported free
		// at that limit.
		if (base.transform.position.x - 2.18f <= this.fMinNearStraDis)
		{
			return false;
		}
		// The probe strip lies 0.6 to 1.8 units to the horse's left and runs from 8.4 units behind
		// to 16.8 units ahead, since 2.8 * 3 = 8.4.
		Vector3 sideOffset = base.transform.right * 0.6f;
		Vector3 forwardOffset = base.transform.forward * 2.8f * 3f;
		this.leftPosTop = base.transform.position + 2f * forwardOffset - sideOffset;
		this.leftPosRight = base.transform.position - forwardOffset - sideOffset;
		sideOffset *= 2f;
		this.leftPosLeft = this.leftPosTop - sideOffset;
		this.leftPosBottom = this.leftPosRight - sideOffset;
		// The corners are passed in the order left, top, right, bottom for Quar.IsInRect below.
		this.rectLeft.SetValue(this.leftPosLeft, this.leftPosTop, this.leftPosRight, this.leftPosBottom);
		// Walks indices from m_AiCount down to 0 inclusive, skipping this horse's own id.
		for (int i = CommonData.m_AiCount; i >= 0; i--)
		{
			if (i != this.m_objHorse.m_oHorseEntity.m_iId)
			{
				if (Quar.IsInRect(this.rectLeft, GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x, GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z))
				{
					// The first horse found in the strip marks the avoid target as a horse and
					// reports the side as blocked.
					this.m_euAvoidTarget = CMatchModel.EuAvoidTarget.enum_avoid_horse;
					return false;
				}
			}
		}
		return true;
	}

	protected bool IsToOuter()
	{
		// At the outer limit the outer side is never reported free.
		if (base.transform.position.x + 1.6800001f > 127.1f)
		{
			return false;
		}
		// Mirrors IsToInner: the strip lies 0.6 to 1.8 units to the right, from 8.4 units behind
		// to 16.8 units ahead.
		Vector3 sideOffset = base.transform.right * 0.6f;
		Vector3 forwardOffset = base.transform.forward * 2.8f * 3f;
		this.rightPosLeft = base.transform.position + 2f * forwardOffset + sideOffset;
		this.rightPosBottom = base.transform.position - forwardOffset + sideOffset;
		sideOffset *= 2f;
		this.rightPosTop = this.rightPosLeft + sideOffset;
		this.rightPosRight = this.rightPosBottom + sideOffset;
		this.rectRight.SetValue(this.rightPosLeft, this.rightPosTop, this.rightPosRight, this.rightPosBottom);
		for (int i = CommonData.m_AiCount; i >= 0; i--)
		{
			if (i != this.m_objHorse.m_oHorseEntity.m_iId)
			{
				// Any other horse inside the right strip blocks the outer move and flags a horse
				// as the avoid target.
				if (Quar.IsInRect(this.rectRight, GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.x, GameLogic.instance.m_InstanHorse.m_arrHorsePos[i].position.z))
				{
					this.m_euAvoidTarget = CMatchModel.EuAvoidTarget.enum_avoid_horse;
					return false;
				}
			}
		}
		return true;
	}
}
