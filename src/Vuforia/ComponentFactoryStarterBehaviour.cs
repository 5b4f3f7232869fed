using System;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


namespace Vuforia
{
    /// <summary>
    /// This class calls all methods which have the [FactorySetter] attribute.
    /// You can add that attribute on your own code.
    /// A good place for doing so is in the method "RegisterVuforiaStartedCallback".
    /// </summary>
    public class ComponentFactoryStarterBehaviour : MonoBehaviour
    {
        #region UNITY_MONOBEHAVIOUR_METHODS

        void Awake()
        {
            // DeclaredOnly limits the search to methods of this exact type. Non-public and public
            // ones are gathered in two passes, so private setters like the one below are found.
            var methodsFlags = System.Reflection.BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            var methodsList = this.GetType().GetMethods(methodsFlags).ToList();
            methodsList.AddRange(this.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly));
            foreach (MethodInfo method in methodsList)
            {
                object[] attributes = method.GetCustomAttributes(true);
                foreach (System.Attribute attr in attributes)
                {
                    if (attr is FactorySetter)
                    {
                        // Here is a good place to register your own behaviour on the
                        // Vuforia BehaviourComponentFactory.
                        // You need to implement an IBehaviourComponentFactory which creates all Vuforia MonoBehaviours
                        // and assigna to BehaviourComponentFactory.Instance (which is a singleton).

                        Action caller = Delegate.CreateDelegate(typeof(Action), this, method) as Action;
                        // CreateDelegate to Action needs a method with no parameters that returns
                        // void. A FactorySetter method with any other signature throws here
                        // instead of being skipped.
                        if (caller != null)
                        {
                            caller();
                        }
                    }

                }
            }
        }
        #endregion // UNITY_MONOBEHAVIOUR_METHODS

        #region PRIVATE_METHODS

        [FactorySetter]
        private void SetBehaviourComponentFactory()
        {
            Debug.Log("Setting BehaviourComponentFactory");
            // Replaces the singleton factory. If several setters exist, the last to run wins, and
            // GetMethods order is not guaranteed.
            BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
        }

        #endregion // PRIVATE_METHODS
    }
}
