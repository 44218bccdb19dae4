using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// An object pool keyed by child name. Each child's first child is a template, and the remaining
/// children are ready instances.
/// </summary>
public class MonoPull:MonoBehaviour
{
    private class PullNode
    {
        public GameObject obj;
        public bool active;

    }

    public static MonoPull Instance;

    Dictionary<string, List<PullNode>> hash;
    Dictionary<string,GameObject> aux;

    public void Init()
    {
        Instance = this;
        hash = new Dictionary<string, List<PullNode>>();
        aux = new Dictionary<string, GameObject>();
        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i);
            hash.Add(child.name, new List<PullNode>());
            aux.Add(child.name,child.GetChild(0).gameObject);
            for (int j = 1; j < child.childCount; j++)
            {
                // Index 0 is skipped because it is the template used by Extend.
                hash[child.name].Add(new PullNode(){obj = child.GetChild(j).gameObject});
            }
        }
    }

    public GameObject Pop(string key)
    {
        // With no inactive node left, the pool grows by cloning the template, so Pop never returns
        // null for a known key.
        PullNode res = hash[key].Find(x => !x.active);
        if (res == null) res = Extend(key);
        res.active = true;
        res.obj.SetActive(true);
        return res.obj;
    }

    public void Return(GameObject obj, string key)
    {
        // This throws if the object was never pooled under the key.
        var toret = hash[key].Find(x => x.obj == obj);
        toret.active = false;
        toret.obj.SetActive(false);
    }

    public void Return(GameObject obj)
    {
        // Searches every list linearly and throws if the object belongs to no pool.
        var key = hash.First(x => x.Value.Find(y => y.obj==obj)!=null).Key;
        Return(obj, key);
    }

    private PullNode Extend(string key)
    {
        var tmp = Instantiate(aux[key]);
        tmp.transform.SetParent(aux[key].transform.parent);
        var res = new PullNode() {obj = tmp};
        hash[key].Add(res);
        return res;
    }
}
