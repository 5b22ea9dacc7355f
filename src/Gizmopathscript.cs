/*
 * In the editor, draws the path formed by this object's child transforms: a line from each child
 * to the next and a small wire sphere on every child after the first.
 */
using UnityEngine;
using System.Collections.Generic;
public class Gizmopathscript : MonoBehaviour
{
    private Transform pathRoot;
    public Color raycolor = Color.blue;
    public List<Transform> path_objs = new List<Transform>();
    void OnDrawGizmos()
    {
        Gizmos.color = raycolor;
        // GetComponentInChildren checks this object first, so pathRoot is its own transform and
        // the loop walks its direct children, rebuilt on every gizmo draw.
        pathRoot = GetComponentInChildren<Transform>();
        path_objs.Clear();
        foreach (Transform path_obj in pathRoot)
        {
            if (path_obj != this.transform)
            {
                path_objs.Add(path_obj);
            }
        }
        for (int i = 0; i <= path_objs.Count - 1; i++)
        {
            Vector3 position = path_objs[i].position;
            if (i > 0)
            {
                Vector3 previous = path_objs[i - 1].position;
                Gizmos.DrawLine(previous, position);
                Gizmos.DrawWireSphere(position, 0.3f);
            }
        }
    }
    void Start()
    {

    }
    void Update()
    {
    }
}
