/*
 * Simulates a four-wheeled vehicle as a rigid body in the plane, stepped by a 10 ms timer. On each
 * tick, once a target is set, a regulator turns it into left and right drive percentages and Gasa
 * adds drive forces at the corners. Update then adds friction at each wheel, integrates linear and
 * angular speed into agv.position and agv.rotation, and rebuilds the body-to-world transform.
 * Forces add into acc and rotAcc, which are zeroed after each integration.
 */
using System;
using System.Collections.Generic;
namespace SerialKommunikationAgv {
    class AgvControllerSimulator : AgvController {
        float tröghetsMoment;
        float mass = 10.0f;
        Vector2 speed = new Vector2();
        Vector2 acc = new Vector2();
        float rotSpeed = 0;
        float rotAcc = 0;
        List<Force> forces = new List<Force>();
        List<Hjul> hjul = new List<Hjul>();
        Matrix3 transform = new Matrix3();

        Vector2 regleraTill = null;
        public AgvControllerSimulator(AgvModel am)
            : base(am) {

            hjul.Add(new Hjul() { position = new Vector2(agv.längd/2f, -agv.bredd/2f) });
            hjul.Add(new Hjul() { position = new Vector2(-agv.längd/2f, -agv.bredd/2f) });
            hjul.Add(new Hjul() { position = new Vector2(-agv.längd/2f, agv.bredd/2f) });
            hjul.Add(new Hjul() { position = new Vector2(agv.längd/2f, agv.bredd/2f) });

            // Inertia of a uniform rectangle, m/12·(L²+W²), with sizes divided by 1000; length
            // 1000 and width 500 give 10/12·1.25 ≈ 1.04.
            tröghetsMoment = mass / 12 * ((agv.längd / 1000f) * (agv.längd / 1000f) + ((agv.bredd / 1000f) * (agv.bredd / 1000f)));

            var t = new System.Windows.Forms.Timer();
            // The 10 ms interval matches the 0.01 s step used in t_Tick; changing one alone makes
            // simulated time run at the wrong rate.
            t.Interval = 10;
            t.Tick += new EventHandler(t_Tick);
            t.Start();
        }

        void t_Tick(object sender, EventArgs e)
        {
            if (regleraTill != null)
            {
                // Rotation is passed in degrees; the regulator's x and y become the left and right
                // percentages, truncated to integers.
                Vector2 u = NyaRegulatorn.Reglera(agv.position, regleraTill, agv.rotation * 180f / (float)Math.PI, 0.01f);
                Gasa((int)u.x, (int)u.y);
            }
            
            Update(0.01f);
        }

        public override void Gasa(float leftPercent, float rightPercent) {
            float forceToApply = 30;
            // Left percent pushes the corners with unit y +1 and right percent those with -1, each
            // by 30·percent/100 along body x. Equal percentages cancel in torque, while 100 and 0
            // turn the body.
            AddForceAgvSpace(new Vector2(forceToApply, 0) * (leftPercent / 100f), new Vector2(1, 1));
            AddForceAgvSpace(new Vector2(forceToApply, 0) * (leftPercent / 100f), new Vector2(-1, 1));
            AddForceAgvSpace(new Vector2(forceToApply, 0) * (rightPercent / 100f), new Vector2(-1, -1));
            AddForceAgvSpace(new Vector2(forceToApply, 0) * (rightPercent / 100f), new Vector2(1, -1));
        }

        void Update(float timespan) {
            // This only empties the record list; acceleration that Gasa added this tick stays in
            // acc.
            forces.Clear();
            foreach (var h in hjul) {
                float wheelRot = (float)Math.Atan2(-h.position.y, h.position.x);
                Vector2 pointVector = new Vector2(0, 1); // agv y axel
                Vector2 f = Matrix3.Rotate(wheelRot).TransformVector(pointVector);
                f = transform.TransformVector(f).GetNormalized(); // world space

                Vector2 p = transform.TransformPoint(h.position); // hela transform
                float wheelSpeed = (((p - agv.position) / 1000).Length()) * rotSpeed; // tangential hastighet

                Vector2 vel = speed + f * wheelSpeed;
                Vector2 ny = new Vector2(0, 1); Vector2 nx = new Vector2(1, 0);
                ny = transform.TransformVector(ny).GetNormalized();
                nx = transform.TransformVector(nx).GetNormalized();
				// world space

				float forceNX = vel.Dot(nx) * 0.3f;
                float forceNY = vel.Dot(ny) * 0.98f;

                // Body-frame friction components are 0.3 of the wheel velocity along body x and
                // 0.98 along body y, so sliding along y is resisted more.
                var nf = new Vector2(forceNX, forceNY);
                if (vel.LengthSquared() > 0.00000001f) {
                    var originalLength = nf.Length();
                    nf = transform.TransformVector(nf).GetNormalized();
                    nf *= originalLength;
                    // Applied against the velocity and scaled by timespan: at 0.01 s the factor is
                    // -30, so velocity 1 along body x gives force 9 the other way.
                    AddForceWorldSpace(nf * timespan * (-1f * 3000), p);
                }
            } // sim friktion


            // update kroppen
            speed += acc * timespan;
            rotSpeed += rotAcc * timespan;
            acc = new Vector2();
            rotAcc = 0;

            agv.position += (speed * 1000) * timespan;
            agv.rotation += rotSpeed * timespan;

            transform = Matrix3.Translate(agv.position.x, agv.position.y) *
               Matrix3.Rotate(agv.rotation);
        }
        void AddForceAgvSpace(Vector2 f, Vector2 p) {
            var forceMag = f.Length();
            if (forceMag < 0.0001) return;
            f = transform.TransformVector(f).GetNormalized();
            f *= forceMag;

            // p arrives as unit corner coordinates; (1,-1) becomes (längd/2, -bredd/2) in the body
            // frame, then the transform places it in the world.
            p = Matrix3.Scale(agv.längd / 2f, agv.bredd / 2f).TransformPoint(p);
            p = transform.TransformPoint(p);

            // Apply Force ---
            forces.Add(new Force() { f = f, p = p });
            acc += f / mass; // Newtons 2 law

            rotAcc += ((p - agv.position) / 1000f).Cross(f) / tröghetsMoment; // rotAcceleration by "radial component method"
        }

        void AddForceWorldSpace(Vector2 f, Vector2 p) {
            // Apply Force ---
            forces.Add(new Force() { f = f, p = p });
            acc += f / mass; // Newtons 2 law

            rotAcc += ((p - agv.position) / 1000f).Cross(f) / tröghetsMoment; // rotAcceleration by "radial component method"
        }

        public override void NavigateToPoint(Vector2 p)
        {
            // The target stays set, so from the next tick the regulator drives on every tick.
            regleraTill = p;
        }
    }

    class Force {
        public Vector2 f, p;
    }

    class Hjul {
        public Vector2 position;
    }
}
