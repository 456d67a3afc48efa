using UnityEngine;
using System.Globalization;

/// <summary>
/// One message of the game's own channel (TCPSendThread, TCPReceiveThread): a ball's state, or a
/// shot. It travels as one line of '|'-separated fields:
/// "T|viewID|px|py|pz|rx|ry|rz|vx|vy|vz|timestamp" for a state (rotation as Euler angles, the
/// timestamp is the sender's counter) and "B|viewID|targetViewID|weapType|px|py|pz" for a shot (the
/// position is where a high shot lands, zero otherwise).
/// </summary>
[System.Serializable]
public class SendInformation
{
	public bool isBullet;
	public string targetViewID;
	public int weapType;
	public long timestamp;
	private string viewID;
	private Vector3 pos;
	private Vector3 rot;
	private Vector3 vel;

	public SendInformation(string viewID, Vector3 pos, Vector3 rot, Vector3 vel, long timestamp)
	{
		this.viewID = viewID;
		this.pos = pos;
		this.rot = rot;
		this.vel = vel;
		this.timestamp = timestamp;
	}

	public SendInformation(Vector3 pos, string viewID, string targetViewID, int weapType) : this(viewID, targetViewID, weapType)
	{
		this.pos = pos;
	}

	public SendInformation(string viewID, string targetViewID, int weapType)
	{
		isBullet = true;
		this.viewID = viewID;
		this.targetViewID = targetViewID;
		this.weapType = weapType;
	}

	public virtual string GetViewID() { return viewID; }
	public virtual Vector3 GetPos() { return pos; }
	public virtual Vector3 GetRot() { return rot; }
	public virtual Vector3 GetVel() { return vel; }

	public virtual string ToLine()
	{
		if (isBullet)
			return string.Join("|", "B", viewID, targetViewID, weapType.ToString(CultureInfo.InvariantCulture), Number(pos.x), Number(pos.y), Number(pos.z));
		return string.Join("|", "T", viewID, Number(pos.x), Number(pos.y), Number(pos.z), Number(rot.x), Number(rot.y), Number(rot.z),
			Number(vel.x), Number(vel.y), Number(vel.z), timestamp.ToString(CultureInfo.InvariantCulture));
	}

	// Reads a line written by ToLine; null for anything else.
	public static SendInformation Parse(string line)
	{
		string[] f = (line ?? "").Split('|');
		float[] v = new float[9];
		int weapon;
		long counter;
		if (f.Length == 7 && f[0] == "B" && int.TryParse(f[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out weapon) && Numbers(f, 4, v, 3))
			return new SendInformation(new Vector3(v[0], v[1], v[2]), f[1], f[2], weapon);
		if (f.Length == 12 && f[0] == "T" && Numbers(f, 2, v, 9) && long.TryParse(f[11], NumberStyles.Integer, CultureInfo.InvariantCulture, out counter))
			return new SendInformation(f[1], new Vector3(v[0], v[1], v[2]), new Vector3(v[3], v[4], v[5]), new Vector3(v[6], v[7], v[8]), counter);
		return null;
	}

	private static string Number(float value) { return value.ToString("R", CultureInfo.InvariantCulture); }

	private static bool Numbers(string[] fields, int first, float[] values, int count)
	{
		for (int i = 0; i < count; i++)
			if (!float.TryParse(fields[first + i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i])) return false;
		return true;
	}
}
