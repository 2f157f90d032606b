/*
 * Creates a new local world from the name and seed fields. It builds the world's folder tree under
 * Config.Path, writes the seed as four raw bytes and loads the Singleplayer scene. OnFieldEdit
 * replaces characters that would break a folder name.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WorldCreator : MonoBehaviour
{
    public InputField nameField;
    public InputField seedField;

    public void CreateWorld()
    {
        // An empty name creates nothing; otherwise the folder is named exactly by the field text.
        if(nameField.text == "" ) { return; }
        // An empty seed gets a random value from 0 to 99999998, because Random.Range excludes its
        // int upper bound. The value is written back into the field so int.TryParse below can
        // read it.
        if(seedField.text == "") { seedField.text = UnityEngine.Random.Range(0, 99999999).ToString(); }
        // A seed that is no int, such as 'abc', creates nothing, as an empty name does.
        if(!int.TryParse(seedField.text, out int seed)) { return; }

        Config.EnsureDirectory("Worlds");
        Config.EnsureDirectory("Worlds/" + nameField.text);
        Config.EnsureDirectory("Worlds/" + nameField.text + "/player");
        Config.EnsureDirectory("Worlds/" + nameField.text + "/entity");
        Config.EnsureDirectory("Worlds/" + nameField.text + "/area");
        Config.EnsureDirectory("Worlds/" + nameField.text + "/meta");
        Config.EnsureDirectory("Worlds/" + nameField.text + "/stow");
        // The seed file holds the int's bytes from BitConverter.GetBytes; for example, seed 1 on a
        // little-endian machine gives 01 00 00 00.
        File.WriteAllBytes(Config.Path + "Worlds/" + nameField.text + "/seed", BitConverter.GetBytes(seed));

        SceneManager.LoadScene("Singleplayer");
    }

    public void OnFieldEdit(InputField field)
    {
        field.text = field.text.Replace('/', '_');
        field.text = field.text.Replace(':', '_');
        field.text = field.text.Replace('!', '_');
        field.text = field.text.Replace('?', '_');
        field.text = field.text.Replace('\\', '_');
        field.text = field.text.Replace('~', '_');
        field.text = field.text.Replace('*', '_');
        field.text = field.text.Replace(';', '_');
        field.text = field.text.Replace('"', '_');
    }
}
