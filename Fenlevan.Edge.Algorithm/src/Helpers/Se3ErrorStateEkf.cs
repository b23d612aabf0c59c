using System;
using System.Collections.Generic;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;

namespace Fenlevan.Edge.Algorithm.Helpers
{
    /// <summary>
    /// Error-state filter over position and orientation; covariance order is [δp(3), δθ(3)] and
    /// every covariance passed in must be 6×6.
    /// </summary>
    public class Se3ErrorStateEkf
    {
        public System.Numerics.Vector3 Position;
        public System.Numerics.Quaternion Orientation;

        /// <summary>Posterior covariance (6×6): [δp(3), δθ(3)]</summary>
        private Matrix<double> P;

        /// <summary>Process‑noise covariance (6×6).</summary>
        private readonly Matrix<double> Q;

        /// <summary>Base measurement‑noise covariance (6×6) for [p, rotation‑vector].</summary>
        private readonly Matrix<double> R_base;

        // Buffer every odometry step
        private readonly List<Motion> _motionBuffer = new List<Motion>();

        // Keep the last abs measurement so buffered odometry can be replayed on top of it
        private System.Numerics.Vector3 _lastAbsPos;
        private System.Numerics.Quaternion _lastAbsOri;
        private double _lastAbsScore;

        /// <summary>
        /// Covariance just after the last accepted absolute fix; replay restarts from it and
        /// repropagates every buffered step.
        /// </summary>
        private Matrix<double> _lastAbsP;

        /// <param name="initPos">Initial position estimate.</param>
        /// <param name="initQuat">Initial orientation estimate.</param>
        /// <param name="initP">Initial covariance (6×6).</param>
        /// <param name="processNoise">Process‑noise covariance Q (6×6).</param>
        /// <param name="measNoise">Measurement‑noise covariance R (6×6).</param>
        public Se3ErrorStateEkf(
            System.Numerics.Vector3 initPos,
            System.Numerics.Quaternion initQuat,
            Matrix<double> initP,
            Matrix<double> processNoise,
            Matrix<double> measNoise)
        {
            // Only initP is checked; Q and R must also be 6×6 or the additions in Predict and
            // Correct throw.
            if (initP.RowCount != 6 || initP.ColumnCount != 6)
                throw new ArgumentException("initP must be 6×6");

            Position = initPos;
            Orientation = System.Numerics.Quaternion.Normalize(initQuat);
            P = initP.Clone();
            Q = processNoise.Clone();
            R_base = measNoise.Clone();

            // The starting state serves as a perfect anchor (score 1.0), so until a snap, Correct
            // replays only when a later score reaches 1.0, and any score at or above 1.0 snaps
            // first.
            _lastAbsPos = Position;
            _lastAbsOri = Orientation;
            _lastAbsP = P.Clone();
            _lastAbsScore = 1.0;
        }

        /// <summary>
        /// Prediction (relative odometry) step.
        /// Applies the odometry motion to position, advances orientation,
        /// and propagates covariance.
        /// </summary>
        /// <param name="dp">Relative translation since last step (in previous IMU frame).</param>
        /// <param name="dq">Relative rotation since last step.</param>
        public void Predict(System.Numerics.Vector3 dp, System.Numerics.Quaternion dq)
        {
            // Every step is buffered, including steps re-run during replay, so the buffer is
            // cleared right after the replay loop.
            _motionBuffer.Add(new Motion { dp = dp, dq = dq });
            // Rotate dp into world frame, then apply to position:
            System.Numerics.Vector3 dpWorld = System.Numerics.Vector3.Transform(dp, Orientation);
            this.Position = this.Position + dpWorld;

            // Propagate orientation
            this.Orientation = System.Numerics.Quaternion.Normalize(this.Orientation * dq);

            // Covariance propagation: P ← F·P·Fᵀ + Q
            Matrix<double> F = ComputeOdomJacobian(this.Orientation, dp);
            // Jacobian uses the orientation after dq is applied, not the one dp was rotated by.
            this.P = F * this.P * F.Transpose() + Q;
        }

        /// <summary>
        /// Correction (absolute SLAM pose) step.
        /// Computes the 6×6 update (δp, δθ) and applies it to position & quaternion.
        /// </summary>
        /// <param name="measP">Absolute position measurement.</param>
        /// <param name="measQ">Absolute orientation measurement.</param>
        /// <param name="score">ICP/NDT registration confidence [0,1].</param>
        public void Correct(
           System.Numerics.Vector3 measP,
           System.Numerics.Quaternion measQ,
           double score)
        {
            // A score of 1 or more is treated as exact: the state snaps, the covariance collapses
            // to 1e-6·I, and buffered odometry is dropped.
            if (score >= 1.0)
            {
                // hard‑snap
                Position = measP;
                Orientation = System.Numerics.Quaternion.Normalize(measQ);
                P = DenseMatrix.CreateIdentity(6) * 1e-6;
                _lastAbsPos = Position;
                _lastAbsOri = Orientation;
                _lastAbsScore = 1.0;
                _lastAbsP = P.Clone();
                _motionBuffer.Clear();
                return;
            }
            // A zero or negative score carries no information and changes nothing.
            if (score <= 0.0)
            {
                return;
            }
            //1) raw innovation in translation
            System.Numerics.Vector3 rawDp = measP - this.Position;

            //2) raw innovation in rotation → 3‑vector small‑angle
            System.Numerics.Quaternion rawDqQ =
                System.Numerics.Quaternion.Multiply(measQ,
                   System.Numerics.Quaternion.Inverse(this.Orientation));
            if (rawDqQ.W < 0f)
                rawDqQ = System.Numerics.Quaternion.Negate(rawDqQ);
            // Small-angle rotation vector is twice the vector part of the relative quaternion; it
            // grows less accurate as the error angle grows, and w is kept non-negative so the
            // shorter rotation is used.
            System.Numerics.Vector3 rawDth = new System.Numerics.Vector3(rawDqQ.X, rawDqQ.Y, rawDqQ.Z) * 2f;

            //3) build 6×1 innovation vector
            Vector<double> yVec = Vector<double>.Build.Dense(
                new double[] { rawDp.X, rawDp.Y, rawDp.Z, rawDth.X, rawDth.Y, rawDth.Z }
            );

            //4) score‑scaled R + regularization ⇒ R_reg
            //   at score→1 → ε·I,  at score→0 → R_base + ε·I
            Matrix<double> R_reg = R_base.Multiply(1.0 - score)
                                    .Add(DenseMatrix.CreateIdentity(6) * 1e-9);

            // The inverse of the innovation covariance; the 1e-9 regularisation keeps it
            // invertible when P is tiny and the score is near 1.
            Matrix<double> S = (this.P + R_reg).Inverse();
            // Mahalanobis distance squared of the innovation.
            double d2 = yVec * (S * yVec);
            // 12.59 is the 95% chi-square quantile for 6 degrees of freedom; fixes beyond it are
            // rejected as outliers.
            if (d2 > 12.59) { return; }

            // Gain and innovation are computed against the current P, even when the state is then
            // reset to the last anchor.
            Matrix<double> K = this.P * S;
            Vector<double> KU = K * yVec;

            // split translation/rotation
            System.Numerics.Vector3 dpKF = new System.Numerics.Vector3(
                (float)KU[0], (float)KU[1], (float)KU[2]
            );
            System.Numerics.Vector3 dth_err = new System.Numerics.Vector3(
                (float)KU[3], (float)KU[4], (float)KU[5]
            );

            //5) build new abs‑update quaternion deltaAbsQ = EulerToQuat(…)
            System.Numerics.Quaternion deltaAbsQ =
               System.Numerics.Quaternion.CreateFromYawPitchRoll(
                  dth_err.Y, dth_err.X, dth_err.Z
               );

            //––––––– replay logic –––––––
            if (score >= this._lastAbsScore)
            {
                //—— rebuild state from replayed abs + all buffered odom ———————————————
                this.Position = this._lastAbsPos;
                this.Orientation = this._lastAbsOri;
                this.P = this._lastAbsP.Clone();
                //Apply new update yVec
                this.Position += dpKF;

                // The update is applied on the left, so the correction is in the world frame.
                this.Orientation = System.Numerics.Quaternion.Normalize(deltaAbsQ * this.Orientation);

                // Simple (I−K)P form; it does not enforce symmetry.
                this.P = (DenseMatrix.CreateIdentity(6) - K) * this.P;

                _lastAbsPos = this.Position;
                _lastAbsOri = this.Orientation;
                _lastAbsScore = score;
                _lastAbsP = this.P.Clone();

                // Predict appends to _motionBuffer while iterating it; this works only because
                // replay goes through the anchor branch, and iterating the live list this way
                // throws InvalidOperationException.
                foreach (var m in _motionBuffer)
                    this.Predict(m.dp, m.dq);
                _motionBuffer.Clear();
                return;
            }

            //—— apply only abs innovation to current localized state ———————————————
            this.Position += dpKF;

            // A lower score than the anchor corrects the current state in place, leaving the
            // anchor and the buffer untouched.
            this.Orientation = System.Numerics.Quaternion.Normalize(deltaAbsQ * this.Orientation);

            this.P = (DenseMatrix.CreateIdentity(6) - K) * this.P;
        }

        /// <summary>
        /// Builds the 6×6 odometry Jacobian:
        /// 
        /// [ I₃   –[R(q) dp]ₓ ]
        /// [  0    I₃       ]
        /// 
        /// where {R(q)} is the rotation matrix of the current orientation,
        /// and {[ v ]ₓ} is the skew‑symmetric matrix of a vector v.
        /// </summary>
        /// <param name="q">Current orientation quaternion.</param>
        /// <param name="dp">Odometry translation input.</param>
        /// <returns>Jacobian matrix F.</returns>
        private static Matrix<double> ComputeOdomJacobian(System.Numerics.Quaternion q, System.Numerics.Vector3 dp)
        {
            // Xc = R(q) · dp
            Matrix<double> R = Matrix3(q);
            Vector<double> xc = ToVector(dp);
            Vector<double> Xc = R * xc;

            // skew‑symmetric of Xc
            Matrix<double> Sx = Skew(Xc);

            // Build 6×6 Jacobian:
            // [ I₃    –Sx ]
            // [ 0     I₃ ]
            var F = DenseMatrix.CreateIdentity(6).Clone();
            // Top-right block −[R·dp]ₓ couples the attitude error into the position error; every
            // other block stays identity.
            F.SetSubMatrix(0, 3, -Sx);
            return F;
        }

        private struct Motion
        {
            public System.Numerics.Vector3 dp;
            public System.Numerics.Quaternion dq;
        }

        /// <summary>Convert System.Numerics.Vector3 to 3×1 double vector.</summary>
        private static Vector<double> ToVector(System.Numerics.Vector3 v)
            => Vector<double>.Build.Dense(new double[] { v.X, v.Y, v.Z });

        /// <summary>
        /// Quaternion → 3×3 rotation matrix.
        /// </summary>
        private static Matrix<double> Matrix3(System.Numerics.Quaternion r)
        {
            // Assumes q is unit length; all callers pass normalised orientations.
            float x = r.X, y = r.Y, z = r.Z, w = r.W;
            return DenseMatrix.OfArray(new double[,]
            {
            { 1 - 2*(y*y + z*z),     2*(x*y - w*z),        2*(x*z + w*y) },
            {     2*(x*y + w*z), 1 - 2*(x*x + z*z),        2*(y*z - w*x) },
            {     2*(x*z - w*y),     2*(y*z + w*x), 1 - 2*(x*x + y*y) },
            });
        }

        /// <summary>
        /// 3D‑vector skew‑symmetric:
        /// Resulting 3×3 matrix form is
        /// [  0    –v₂   v₁ ]
        /// [  v₂   0   –v₀ ]
        /// [ –v₁   v₀   0  ].
        /// </summary>
        private static Matrix<double> Skew(Vector<double> v)
        {
            return DenseMatrix.OfArray(new double[,]
            {
                { 0,   -v[2],   v[1] },
                { v[2],      0, -v[0] },
                { -v[1],   v[0],      0 },
            });
        }
    }
}
