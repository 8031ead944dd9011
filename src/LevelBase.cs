/*
 * Base for levels. Win hands off to GameManager, and Res shows the wrong prefab and then reloads
 * the scene. SetReferences uses reflection to fill public object fields from children with the
 * same name.
 */
using System.Linq;
using System.Reflection;

using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class LevelBase : MonoBehaviour {
	protected bool over; 
    bool resetted;

    protected void Win(Transform t = null, float timerVal = 1.5f) {
        GameManager.WinGame(t ?? transform, timerVal);
    }

    /// <summary>
    /// Because of resetted, only the first call schedules a wrong prefab and a reload; later calls
    /// return at once.
    /// </summary>
    protected virtual void Res(float delay = 0) {
        if (resetted) {
            return;
        }
        resetted = true;
        
        this.WaitAndDo(delay, () => {
            Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(() => {
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            });
        });
    }
    public void SetReferences() {
        var children = GetComponentsInChildren<Transform>(true);
        var fields = GetType().GetFields();
        foreach (var field in fields) {
            //find field
            if (typeof(Object).IsAssignableFrom(field.FieldType)) {
                // The match is by exact name, and the search covers inactive children and this
                // object itself; the first match in hierarchy order wins.
                var curField = children.FirstOrDefault(v => v.name == field.Name);
                if (curField != null) {
                    if (field.FieldType == typeof(GameObject)) {
                        field.SetValue(this, curField.gameObject);
                    } else {
                        // If the named child has no component of the field's type, the field keeps
                        // its current value.
                        var component = curField.GetComponent(field.FieldType);
                        if (component != null) {
                            field.SetValue(this, component);
                        }
                    }
                }

            }
        }
    }
}
