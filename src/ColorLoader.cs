/*
 * In Awake, before other components' Start, reads one saved Color per material from the ES2 file,
 * using the material's name as the tag, and assigns it to that material; nothing happens when the
 * file does not exist.
 */
using UnityEngine;

public class ColorLoader : MonoBehaviour {
    public Material[] materials;
    string filepath = "colorData.txt";
    void Awake()
    {
        print(Application.persistentDataPath);
        if (ES2.Exists(filepath))
        {
            int materialSize = materials.Length;
            for (int i = 0; i < materialSize; i++)
            {
                materials[i].color = ES2.Load<Color>(filepath + "?tag=" + materials[i].name);
                print(materials[i].name);
            }
        }
    }
	
	
	
}
