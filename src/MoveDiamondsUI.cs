/*
 * Moves a diamond image in stages. It drifts 0.2 s toward a random offset, holds still, flies
 * toward Destination, and is destroyed once its local y reaches Destination.y. The hold ends later
 * for each block of five IDs: 1.1 s for IDs below 5, 1.2 s for 5 to 9, 1.3 s for 10 to 14 and 1.4
 * s from 15 up, which staggers a burst.
 */
using UnityEngine;

public class MoveDiamondsUI : MonoBehaviour
{
	[Header("第一阶段位移速度")]
	public float Speed1;

	[Header("第二阶段位移速度")]
	public float Speed2;

	[Header("第三阶段停顿时间")]
	public float Timer3;

	[Header("第四阶段位移速度")]
	public float Speed4;

	public int ID;

	public Vector3 IniPos;

	public Vector3 Destination;

	private Vector3 RandomPos;

	private Vector3 Move_1_Pos;

	private bool MoveToDes;

	private Vector3 Direction;

	private float timer;

	private float TimerForMove;

	private void Start()
	{
		// The integer Random.Range excludes its maximum, so offsets run from -150 to 149.
		int offsetX = UnityEngine.Random.Range(-150, 150);
		int offsetY = UnityEngine.Random.Range(-150, 150);
		transform.localPosition = this.IniPos;
		this.RandomPos = new Vector3(this.IniPos.x + offsetX, this.IniPos.y + offsetY, this.IniPos.z);
		float speedFactor = UnityEngine.Random.Range(0.5f, 1f);
		// The drift speed is Speed1 scaled by 0.5 to 1.
		this.Direction = (this.RandomPos - this.IniPos).normalized * this.Speed1 * speedFactor;
	}

	private void Update()
	{
		// IDs below 5, including negative ones, use the 1.1 s hold.
		if (this.ID < 5)
		{
			// If Destination.y is not above the current y, the object is destroyed on its first
			// update.
			if (transform.localPosition.y < this.Destination.y)
			{
				this.timer += Time.deltaTime;
				if (this.timer < 0.2f)
				{
					transform.Translate(this.Direction * Time.deltaTime);
					return;
				}
				if (this.timer > 1.1f)
				{
					if (!this.MoveToDes)
					{
						// The remaining offset is captured once, so the move runs at a steady
						// speed and covers that distance in about 1/Speed2 seconds.
						this.Move_1_Pos = this.Destination - transform.localPosition;
						this.MoveToDes = true;
					}
					transform.Translate(this.Move_1_Pos * Time.deltaTime * this.Speed2);
					return;
				}
			}
			else
			{
				Destroy(gameObject);
			}
		}
		else if (this.ID >= 5 && this.ID < 10)
		{
			if (transform.localPosition.y < this.Destination.y)
			{
				this.timer += Time.deltaTime;
				if (this.timer < 0.2f)
				{
					transform.Translate(this.Direction * Time.deltaTime);
					return;
				}
				if (this.timer > 1.2f)
				{
					if (!this.MoveToDes)
					{
						this.Move_1_Pos = this.Destination - transform.localPosition;
						this.MoveToDes = true;
					}
					transform.Translate(this.Move_1_Pos * Time.deltaTime * this.Speed2);
					return;
				}
			}
			else
			{
				Destroy(gameObject);
			}
		}
		else if (this.ID >= 10 && this.ID < 15)
		{
			if (transform.localPosition.y < this.Destination.y)
			{
				this.timer += Time.deltaTime;
				if (this.timer < 0.2f)
				{
					transform.Translate(this.Direction * Time.deltaTime);
					return;
				}
				if (this.timer > 1.3f)
				{
					if (!this.MoveToDes)
					{
						this.Move_1_Pos = this.Destination - transform.localPosition;
						this.MoveToDes = true;
					}
					transform.Translate(this.Move_1_Pos * Time.deltaTime * this.Speed2);
					return;
				}
			}
			else
			{
				Destroy(gameObject);
			}
		}
		else if (this.ID >= 15)
		{
			if (transform.localPosition.y < this.Destination.y)
			{
				this.timer += Time.deltaTime;
				if (this.timer < 0.2f)
				{
					transform.Translate(this.Direction * Time.deltaTime);
					return;
				}
				if (this.timer > 1.4f)
				{
					if (!this.MoveToDes)
					{
						this.Move_1_Pos = this.Destination - transform.localPosition;
						this.MoveToDes = true;
					}
					transform.Translate(this.Move_1_Pos * Time.deltaTime * this.Speed2);
					return;
				}
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
}
