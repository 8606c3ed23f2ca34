// Replacement for Final IK's full body biped solver: the weights the scripts set are kept; solving is left to animation.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class IKEffector
    {
        public float positionWeight;
        public float rotationWeight;
    }

    public class IKSolver
    {
        public float IKPositionWeight = 1f;
        public void SetIKPositionWeight(float weight) { IKPositionWeight = Mathf.Clamp(weight, 0f, 1f); }
    }

    public class IKSolverFullBodyBiped : IKSolver
    {
        public IKEffector bodyEffector = new IKEffector();
        public IKEffector leftHandEffector = new IKEffector();
        public IKEffector rightHandEffector = new IKEffector();
        public IKEffector leftFootEffector = new IKEffector();
        public IKEffector rightFootEffector = new IKEffector();
    }

    public class FullBodyBipedIK : MonoBehaviour
    {
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
        public bool fixTransforms = true;
        public IKSolver GetIKSolver() { return solver; }
    }
}
