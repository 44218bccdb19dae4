/*
 * Object pool keyed by the names of this object's children. In Init, each child's first grandchild
 * becomes the template for clones, and the remaining grandchildren become the starting pooled
 * objects. Pop hands out an inactive node and clones the template under the same parent when every
 * node is in use. Return deactivates an object again and looks up its key when none is given.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MonoPull:MonoBehaviour
{
    private class PullNode
    {
        public GameObject obj;
        public bool active;

    }

    public static MonoPull Instance;

    Dictionary<string, List<PullNode>> pools;
    Dictionary<string,GameObject> templates;

    public void Init()
    {
        Instance = this;
        pools = new Dictionary<string, List<PullNode>>();
        templates = new Dictionary<string, GameObject>();
        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i);
            pools.Add(child.name, new List<PullNode>());
            // Every child needs at least one grandchild, and child names must be unique, because
            // Dictionary.Add rejects duplicate keys.
            templates.Add(child.name,child.GetChild(0).gameObject);
            for (int j = 1; j < child.childCount; j++)
            {
                // The template at index 0 is never added as a node, so Pop never hands it out.
                pools[child.name].Add(new PullNode(){obj = child.GetChild(j).gameObject});
            }
        }
    }

    public GameObject Pop(string key)
    {
        // New nodes start with active false, whatever state their GameObject has in the scene.
        PullNode res = pools[key].Find(x => !x.active);
        if (res == null) res = Extend(key);
        res.active = true;
        res.obj.SetActive(true);
        return res.obj;
    }

    public void Return(GameObject obj, string key)
    {
        var node = pools[key].Find(x => x.obj == obj);
        node.active = false;
        node.obj.SetActive(false);
    }

    public void Return(GameObject obj)
    {
        // Searches every pool in turn. First throws InvalidOperationException when the object
        // belongs to no pool.
        var key = pools.First(x => x.Value.Find(y => y.obj==obj)!=null).Key;
        Return(obj, key);
    }

    private PullNode Extend(string key)
    {
        var clone = Instantiate(templates[key]);
        clone.transform.SetParent(templates[key].transform.parent);
        var res = new PullNode() {obj = clone};
        pools[key].Add(res);
        return res;
    }
}
