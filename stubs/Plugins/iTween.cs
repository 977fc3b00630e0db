// Stand-in for the iTween animation plug-in: Hash builds the argument table and each tween
// applies its end values at once, since nothing is animated here.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween
{
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        // An odd count drops the trailing argument silently; iTween's Hash logs an error and
        // returns null instead.
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void FadeTo(GameObject target, Hashtable args)
    {
        if (!args.ContainsKey("alpha")) return;
        float alpha = System.Convert.ToSingle(args["alpha"]);
        if (target.GetComponent<Text>() is Text text)
        {
            Color c = text.color;
            text.color = new Color(c.r, c.g, c.b, alpha);
        }
        if (target.GetComponent<Renderer>() is Renderer r)
        {
            Color c = r.material.color;
            r.material.color = new Color(c.r, c.g, c.b, alpha);
        }
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 p = args.ContainsKey("position") ? (Vector3)args["position"] : target.transform.position;
        if (args.ContainsKey("x")) p.x = System.Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) p.y = System.Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) p.z = System.Convert.ToSingle(args["z"]);
        target.transform.position = p;
    }
}
