// Replacement for Amplify Color's volume effect field: a component field's name and type name.
namespace AmplifyColor
{
    public class VolumeEffectField
    {
        public string fieldName;
        public string fieldType;
    }
}
