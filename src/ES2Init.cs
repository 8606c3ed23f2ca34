/*
 * Fills ES2TypeManager.types with one ES2Type handler per supported type and then sets
 * ES2.initialised. Awake runs Init, and Start destroys the host object, so the component lives
 * only long enough to register the handlers. ExecuteInEditMode makes Awake, and therefore Init,
 * also run in the editor outside play mode. Init is static, so code can call it directly without
 * the component.
 */
using UnityEngine;
using System.Collections.Generic;

///@cond CONVOLVED

/// <summary>
/// This script is automatically added by adding the ES2 prefab to a scene
/// </summary>
[ExecuteInEditMode]
public class ES2Init : MonoBehaviour {

    public void Awake() { Init(); }

    public void Start() {
        // Destroy is not permitted outside play mode, so DestroyImmediate is used whenever
        // isEditor is true, which includes play mode inside the editor.
        if (Application.isEditor) { Object.DestroyImmediate(gameObject); }
        else { Object.Destroy(gameObject); }
    }

    public static void Init() {
        // Each call creates a new dictionary, so repeating Init replaces every registered handler
        // rather than adding to them.
        ES2TypeManager.types = new Dictionary<System.Type, ES2Type>();
        
        // Variable types:
        ES2TypeManager.types[typeof(Vector2)] = new ES2_Vector2();
        ES2TypeManager.types[typeof(Vector3)] = new ES2_Vector3();
        ES2TypeManager.types[typeof(Vector4)] = new ES2_Vector4();
        ES2TypeManager.types[typeof(Texture2D)] = new ES2_Texture2D();
        ES2TypeManager.types[typeof(Quaternion)] = new ES2_Quaternion();
        ES2TypeManager.types[typeof(Mesh)] = new ES2_Mesh();
        ES2TypeManager.types[typeof(Color)] = new ES2_Color();
        ES2TypeManager.types[typeof(Color32)] = new ES2_Color32();
        ES2TypeManager.types[typeof(Material)] = new ES2_Material();
        ES2TypeManager.types[typeof(Rect)] = new ES2_Rect();
        ES2TypeManager.types[typeof(Bounds)] = new ES2_Bounds();
        ES2TypeManager.types[typeof(Transform)] = new ES2_Transform();
        ES2TypeManager.types[typeof(BoxCollider)] = new ES2_BoxCollider();
        ES2TypeManager.types[typeof(CapsuleCollider)] = new ES2_CapsuleCollider();
        ES2TypeManager.types[typeof(SphereCollider)] = new ES2_SphereCollider();
        ES2TypeManager.types[typeof(MeshCollider)] = new ES2_MeshCollider();
        ES2TypeManager.types[typeof(bool)] = new ES2_bool();
        ES2TypeManager.types[typeof(byte)] = new ES2_byte();
        ES2TypeManager.types[typeof(char)] = new ES2_char();
        ES2TypeManager.types[typeof(decimal)] = new ES2_decimal();
        ES2TypeManager.types[typeof(double)] = new ES2_double();
        ES2TypeManager.types[typeof(float)] = new ES2_float();
        ES2TypeManager.types[typeof(int)] = new ES2_int();
        ES2TypeManager.types[typeof(long)] = new ES2_long();
        ES2TypeManager.types[typeof(short)] = new ES2_short();
        ES2TypeManager.types[typeof(string)] = new ES2_string();
        ES2TypeManager.types[typeof(uint)] = new ES2_uint();
        ES2TypeManager.types[typeof(ulong)] = new ES2_ulong();
        ES2TypeManager.types[typeof(ushort)] = new ES2_ushort();
        // Keyed by System.Enum itself; typeof of a concrete enum is a different Type and does not
        // match this key.
        ES2TypeManager.types[typeof(System.Enum)] = new ES2_Enum();
        ES2TypeManager.types[typeof(Matrix4x4)] = new ES2_Matrix4x4();
        ES2TypeManager.types[typeof(BoneWeight)] = new ES2_BoneWeight();
        ES2TypeManager.types[typeof(sbyte)] = new ES2_sbyte();
        ES2TypeManager.types[typeof(GradientAlphaKey)] = new ES2_GradientAlphaKey();
        ES2TypeManager.types[typeof(GradientColorKey)] = new ES2_GradientColorKey();
        ES2TypeManager.types[typeof(Gradient)] = new ES2_Gradient();
        ES2TypeManager.types[typeof(Sprite)] = new ES2_Sprite();
        ES2TypeManager.types[typeof(AudioClip)] = new ES2_AudioClip();
        // Set only after the table is complete.
        ES2.initialised = true;
    }
}
///@endcond
