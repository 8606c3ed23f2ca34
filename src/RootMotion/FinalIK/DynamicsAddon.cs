/*
 * Provides a base for weighted constraints, with a position version and a rotation version. Each
 * UpdateConstraint blends the transform toward a stored world position or rotation by weight. It
 * does nothing when weight is zero or below or when no transform is set.
 */
using UnityEngine;

namespace RootMotion.FinalIK {
	// Inherit from this class to create a custom constraint
	[System.Serializable]
	public abstract class Constraint {
		
		public Transform transform; // The transform to be constrained
		public float weight; // The weight of the constraint

		// Update the constraint, write your logic here by modifying the transform
		public abstract void UpdateConstraint();

		// Is the constraint valid?
		public bool isValid {
			get {
				return transform != null;
			}
		}
	}

	// Constrains the position of the transform
	[System.Serializable]
	public class ConstraintPosition: Constraint {
		
		public Vector3 position;

		// Constructor
		public ConstraintPosition() {}
		public ConstraintPosition(Transform transform) {
			this.transform = transform;
		}

		public override void UpdateConstraint() {
			if (weight <= 0) return;
			if (!isValid) return;

			// Weight acts as the blend fraction: 0.5 moves halfway on each call, 1 snaps to the
			// target, and Vector3.Lerp clamps anything above 1 down to 1.
			transform.position = Vector3.Lerp(transform.position, position, weight);
		}
	}

	// Constrains the rotation of the transform
	[System.Serializable]
	public class ConstraintRotation: Constraint {

		public Quaternion rotation;

		// Constructor
		public ConstraintRotation() {}
		public ConstraintRotation(Transform transform) {
			this.transform = transform;
		}

		public override void UpdateConstraint() {
			if (weight <= 0) return;
			if (!isValid) return;
			
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, weight);
		}
	}

}
