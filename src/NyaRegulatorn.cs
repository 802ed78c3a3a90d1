/*
 * Static controller that turns the current position, target and heading in degrees into left and
 * right motor values. Each call derives heading rate and approach speed from the change since the
 * previous call and passes them through the MedelFixare instances and the two PIRegulators. The
 * regulator outputs are added onto rotOut and framOut, which carry over between calls. All of this
 * state is static, so Reset restarts the measurements and outputs before a new run; Graph fields
 * that are set receive traces.
 */
using System;
using System.Linq;

namespace SerialKommunikationAgv
{
    static class NyaRegulatorn
    {


		const float centrumSvangGrans = 30;
		const float minFartGrans = 5;
		const float maxFartGrans = 5000;

		const float maxFart = 1000;
		const float maxRotSpeed = 30; // deg/sec

		const float stopAvstand = 20;

		public static PIRegulator rotRegulator = new PIRegulator(2, 0, 100);
		static MedelFixare rotSpeedMedel = new MedelFixare(15);

		public static PIRegulator framRegulator = new PIRegulator(2, 0, 100);
		static MedelFixare distSpeedMedel = new MedelFixare(10);

		public static float desiredRotSpeed;
		public static float avgSpeed;
		public static float avgRotSpeed;
		public static float desiredSpeed;

		public static float korRikning;
		public static float currentAngle;

		public static float previousDist = 0;
		static float previousAngle = 0;
		public static float felVinkel = 0;
		public static float rotFactor;
		public static float framOut;
		public static float rotOut;
		public static float begransadAvstand;
		public static float previousDV = 0;

		public static Graph graph1;
		public static Graph graph2;
		public static Graph graph3;
		public static Graph graph4;
		public static Graph graph5;

		public static void Reset()
        {
			rotSpeedMedel.Reset();
			distSpeedMedel.Reset();
			rotRegulator.Reset();
			framRegulator.Reset();
			rotOut = framOut = 0;
			previousDist = previousAngle = previousDV = 0;
		}


		public static Vector2 Reglera(Vector2 currentPos, Vector2 desiredPos, float angleInDeg, float dt)
		{
			

			// When the step is shorter than 1 ms, both measured speeds come out as nearly zero
			// instead of dividing by a tiny or zero dt.
			if (dt < 0.001f)
				dt = 1e18f;

			// ROTATION

			currentAngle = angleInDeg % 360;

			float dv = currentAngle - previousAngle;


			dv = Math.Max(Math.Min(dv, previousDV + 5), previousDV - 5);
			previousDV = dv;

			float rotSpeed = dv / dt;

			// The step is kept within 5 degrees of the previous one, so a jump from 350 to 10 after
			// a still step counts as -5; a step still past ±180 wraps, -340 read as +20.
			if (Math.Abs(dv) > 180)
				rotSpeed = (dv - Math.Sign(dv) * 360) / dt;

			rotSpeed = Math.Max(Math.Min(rotSpeed, 100), -100);

			avgRotSpeed = rotSpeedMedel.Add(rotSpeed);
			previousAngle = currentAngle;

			// FART

			Vector2 diff = desiredPos - currentPos;

			// Positive while the distance shrinks. On the first call after Reset previousDist is
			// 0, so a distance of 1000 at dt = 0.1 gives -10000.
			float speed = (previousDist - diff.Length()) / dt;
			previousDist = diff.Length();
			avgSpeed = distSpeedMedel.Add(speed);

			// % keeps the sign, so the angle lies in (-360, 360); these two steps fold it into
			// [-180, 180], so 270 becomes -90.
			if (currentAngle > 180)
				currentAngle = -180 + currentAngle % 180;

			if (currentAngle < -180)
				currentAngle = 180 + currentAngle % 180;




			korRikning = (float)Math.Atan2(diff.y, diff.x) * 180 / (float)Math.PI;


			felVinkel = korRikning - currentAngle;
			felVinkel %= 360;

			// Example: a target bearing of 170 and a heading of -170 give 340, which folds to -20.
			if (felVinkel > 180)
				felVinkel = -180 + felVinkel % 180;


			if (felVinkel < -180)
				felVinkel = 180 + felVinkel % 180;


			if(graph5 != null)
            {
				graph5.AddData("avstånd", previousDist);

			}

			if (graph1 != null)
			{
				graph1.AddData("Önskad körriktning", korRikning);
				graph1.AddData("Nuvarande körriktning", currentAngle);
			}
			
			// Both stop returns leave rotOut and framOut as they were, so those values carry into
			// the next call.
			if (previousDist < stopAvstand)
				return new Vector2();


			if (previousDist < 50 && Math.Abs(felVinkel) > 90)
				return new Vector2();




			// Turns the heading error into a value in [-1, 1] that saturates at 30 degrees: 15
			// gives 0.5 and -45 gives -1.
			rotFactor = Math.Sign(felVinkel) * Math.Max(0, Math.Min(maxRotSpeed, Math.Abs(felVinkel))) / maxRotSpeed;

			float centrumSvang = 1 - Math.Abs(rotFactor);


			// Errors over 10 degrees set centrumSvang to 0. Smaller errors always take the second
			// branch, which gives (1 - |rotFactor|) / 4, about 0.17 or more.
			if (Math.Abs(felVinkel) > 10) // knäpp till maxsvängen
				centrumSvang = 0;
			else if (Math.Abs(felVinkel) < 50)
				centrumSvang /= 4;



			// desiredRotSpeed still holds the previous call's value here, because it is only
			// updated further down.
			if (Math.Abs(desiredRotSpeed) < 5)
				rotOut /= 10;

			// Only errors over 10 degrees reach this branch; a weaker turn command is raised to 65
			// in the error's direction.
			if (centrumSvang < 0.1 && Math.Abs(rotOut) < 65)
			{
				rotOut = Math.Sign(rotFactor) * 65;

			}


			desiredRotSpeed = maxRotSpeed * rotFactor;

			float rotUt = rotRegulator.Regulate(desiredRotSpeed, avgRotSpeed) / 100;

			rotOut += rotUt;

			rotOut = Math.Sign(rotOut) * Math.Min(100, Math.Abs(rotOut));



			begransadAvstand = Math.Max(minFartGrans, Math.Min(maxFartGrans, diff.Length()));
			desiredSpeed = maxFart * begransadAvstand / maxFartGrans;

			float framUt = framRegulator.Regulate(desiredSpeed, avgSpeed) / 50;

			framOut += framUt;

			framOut = Math.Sign(framOut) * Math.Min(100, Math.Abs(framOut));

			// The forward output shrinks by the turn share, so rotOut 65 keeps 35 percent, and it
			// is then never negative.
			if (Math.Abs(felVinkel) > 1)
				framOut *= (100 - Math.Abs(rotOut)) / 100;

			framOut = Math.Max(0, framOut);



			if (graph2 != null)
			{
				graph2.AddData("Önskad rotationshastighet", desiredRotSpeed);
				graph2.AddData("Nuvarande rotationshastighet", avgRotSpeed);
			}

			if (graph3 != null)
			{
				graph3.AddData("Önskad hastighet", desiredSpeed);
				graph3.AddData("Nuvarande hastighet", avgSpeed);
			}

			if (graph4 != null)
			{
				graph4.AddData("L", framOut - rotOut);
				graph4.AddData("R", framOut + rotOut);
			}


			// framOut lies in [0, 100] and rotOut in [-100, 100], so each side lies in [-100,
			// 200]; framOut 30 and rotOut 65 give (-35, 95).
			Vector2 motorUt = new Vector2(framOut - rotOut, framOut + rotOut);

			return motorUt;
		}
    }
}
