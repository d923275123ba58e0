// Stand-in for the DevExpress MVVM framework (DevExpress.Mvvm, .Mvvm.DataAnnotations, .Mvvm.POCO; not
// served here), as far as ViewModel/VirmanViewModel and VirmanListViewModel and View/VirmanView use
// it. ViewModelSource.Create builds, with Reflection.Emit, a subclass of a [POCOViewModel] class whose
// virtual property setters report a change of value (and call On<Name>Changed), and whose service properties
// return the services of the view's MVVMContext (see MvvmContext.cs) or plain WinForms defaults.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DevExpress.Mvvm
{
    public enum MessageButton { OK, OKCancel, YesNo, YesNoCancel }

    public enum MessageIcon { None, Error, Question, Warning, Information }

    public enum MessageResult { None, OK, Cancel, Yes, No }

    public interface IMessageBoxService
    {
        MessageResult ShowMessage(string messageBoxText, string caption, MessageButton button, MessageIcon icon);
    }

    public interface IDocument
    {
        object Title { get; set; }
        bool DestroyOnClose { get; set; }
        void Show();
    }

    public interface IDocumentManagerService
    {
        /// <summary>Makes the view named documentType and gives it viewModel.</summary>
        IDocument CreateDocument(string documentType, object viewModel);
    }

    /// <summary>Delivers a message to every recipient registered for exactly its type.</summary>
    public class Messenger
    {
        private readonly List<(WeakReference primalac, Type tip, Delegate akcija)> _prijave = new List<(WeakReference, Type, Delegate)>();

        public static Messenger Default { get; } = new Messenger();

        public void Register<TMessage>(object recipient, Action<TMessage> action)
        {
            lock (_prijave) _prijave.Add((new WeakReference(recipient), typeof(TMessage), action));
        }

        public void Send<TMessage>(TMessage message)
        {
            List<Action<TMessage>> akcije;
            lock (_prijave)
            {
                _prijave.RemoveAll(p => !p.primalac.IsAlive);
                akcije = _prijave.Where(p => p.tip == typeof(TMessage)).Select(p => (Action<TMessage>)p.akcija).ToList();
            }
            foreach (var a in akcije) a(message);
        }
    }
}

namespace DevExpress.Mvvm.DataAnnotations
{
    public enum ServiceSearchMode { PreferLocal, LocalOnly, PreferParents }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class POCOViewModelAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ServicePropertyAttribute : Attribute
    {
        public ServiceSearchMode SearchMode { get; set; }
    }
}

namespace DevExpress.Mvvm.POCO
{
    public static class ViewModelSource
    {
        private static readonly Dictionary<Type, Type> Izvedeni = new Dictionary<Type, Type>();
        private static ModuleBuilder _modul;

        /// <summary>Runs the constructor call of the expression on the generated subclass of T.</summary>
        public static T Create<T>(Expression<Func<T>> constructorExpression) where T : class
        {
            if (constructorExpression.Body is NewExpression ne && ne.Constructor != null)
            {
                var tip = Izvedeni_(typeof(T));
                if (tip != null)
                {
                    var argumenti = ne.Arguments.Select(a => Expression.Lambda<Func<object>>(Expression.Convert(a, typeof(object))).Compile()()).ToArray();
                    var tipovi = ne.Constructor.GetParameters().Select(p => p.ParameterType).ToArray();
                    var ctor = tip.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, tipovi, null);
                    if (ctor != null)
                    {
                        try { return (T)ctor.Invoke(argumenti); }
                        catch (TargetInvocationException ex) when (ex.InnerException != null) { throw ex.InnerException; }
                    }
                }
            }
            // Here the expression simply runs as written, giving a plain T that reports no
            // changes. This happens when the body is not a constructor call or when no subclass
            // can be made, as for a sealed class. DevExpress throws in those cases instead.
            return constructorExpression.Compile()();
        }

        internal static object Create(Type tip)
        {
            var izv = Izvedeni_(tip) ?? tip;
            return Activator.CreateInstance(izv, true);
        }

        private static Type Izvedeni_(Type osnovni)
        {
            lock (Izvedeni)
            {
                if (Izvedeni.TryGetValue(osnovni, out var t)) return t;
                try { t = Napravi(osnovni); }
                catch (Exception) { t = null; }
                Izvedeni[osnovni] = t;
                return t;
            }
        }

        private static Type Napravi(Type osnovni)
        {
            if (osnovni.IsSealed || !osnovni.IsVisible) return null;
            if (_modul == null)
            {
                var ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("POCOViewModels"), AssemblyBuilderAccess.Run);
                _modul = ab.DefineDynamicModule("POCOViewModels");
            }
            // The generated subclass does not implement INotifyPropertyChanged, unlike DevExpress
            // POCO view models. It also adds no command properties for public methods. Property
            // changes reach only the actions registered through POCOPomoc.Slusaj.
            var tb = _modul.DefineType(osnovni.FullName + "_" + Guid.NewGuid().ToString("N"), TypeAttributes.Public | TypeAttributes.Class, osnovni);

            foreach (var c in osnovni.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                         .Where(c => c.IsPublic || c.IsFamily || c.IsFamilyOrAssembly))
            {
                var par = c.GetParameters().Select(p => p.ParameterType).ToArray();
                var cb = tb.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, par);
                var il = cb.GetILGenerator();
                il.Emit(OpCodes.Ldarg_0);
                for (int i = 0; i < par.Length; i++) il.Emit(OpCodes.Ldarg, i + 1);
                il.Emit(OpCodes.Call, c);
                il.Emit(OpCodes.Ret);
            }

            var promenjeno = typeof(POCOPomoc).GetMethod(nameof(POCOPomoc.Promenjeno), BindingFlags.Public | BindingFlags.Static);
            var servis = typeof(POCOPomoc).GetMethod(nameof(POCOPomoc.Servis), BindingFlags.Public | BindingFlags.Static);
            var izTokena = typeof(Type).GetMethod(nameof(Type.GetTypeFromHandle));
            foreach (var p in osnovni.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                var get = p.GetGetMethod(true);
                var set = p.GetSetMethod(true);
                bool jeServis = p.GetCustomAttribute<DevExpress.Mvvm.DataAnnotations.ServicePropertyAttribute>() != null;
                if (jeServis && get != null && get.IsVirtual && !get.IsFinal && (get.IsPublic || get.IsFamily || get.IsFamilyOrAssembly))
                {
                    var mb = tb.DefineMethod(get.Name, (get.Attributes & MethodAttributes.MemberAccessMask) | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.SpecialName,
                        p.PropertyType, Type.EmptyTypes);
                    var il = mb.GetILGenerator();
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Ldtoken, p.PropertyType);
                    il.Emit(OpCodes.Call, izTokena);
                    il.Emit(OpCodes.Call, servis);
                    il.Emit(OpCodes.Castclass, p.PropertyType);
                    il.Emit(OpCodes.Ret);
                    tb.DefineMethodOverride(mb, get);
                }
                else if (set != null && set.IsVirtual && !set.IsFinal && !set.IsAbstract && (set.IsPublic || set.IsFamily || set.IsFamilyOrAssembly))
                {
                    var mb = tb.DefineMethod(set.Name, (set.Attributes & MethodAttributes.MemberAccessMask) | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.SpecialName,
                        typeof(void), new[] { p.PropertyType });
                    var il = mb.GetILGenerator();
                    // As DevExpress: a value equal to the current one changes nothing and raises nothing.
                    var kraj = il.DefineLabel();
                    if (get != null)
                    {
                        il.Emit(OpCodes.Ldarg_0);
                        il.Emit(OpCodes.Call, get);
                        if (p.PropertyType.IsValueType) il.Emit(OpCodes.Box, p.PropertyType);
                        il.Emit(OpCodes.Ldarg_1);
                        if (p.PropertyType.IsValueType) il.Emit(OpCodes.Box, p.PropertyType);
                        il.Emit(OpCodes.Call, typeof(object).GetMethod(nameof(object.Equals), new[] { typeof(object), typeof(object) }));
                        il.Emit(OpCodes.Brtrue, kraj);
                    }
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Ldarg_1);
                    il.Emit(OpCodes.Call, set);
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Ldstr, p.Name);
                    il.Emit(OpCodes.Call, promenjeno);
                    il.MarkLabel(kraj);
                    il.Emit(OpCodes.Ret);
                    tb.DefineMethodOverride(mb, set);
                }
            }
            return tb.CreateType();
        }
    }

    public static class POCOViewModelExtensions
    {
        /// <summary>Makes the controls bound to that command ask its Can... method again.</summary>
        public static void RaiseCanExecuteChanged<T>(this T viewModel, Expression<Action<T>> methodExpression)
        {
            if (methodExpression.Body is MethodCallExpression mc)
                POCOPomoc.Javi(viewModel, POCOPomoc.Komanda + mc.Method.Name);
        }
    }

    /// <summary>Called from the generated subclasses; not for use by the program's code.</summary>
    public static class POCOPomoc
    {
        internal const string Komanda = "\u0001";
        private static readonly ConditionalWeakTable<object, List<Action<string>>> Slusaoci = new ConditionalWeakTable<object, List<Action<string>>>();
        private static readonly ConditionalWeakTable<object, object> Konteksti = new ConditionalWeakTable<object, object>();

        public static void Promenjeno(object viewModel, string property)
        {
            // Only a parameterless On<Name>Changed is looked up here. DevExpress also calls an
            // overload that takes the old value, and that overload is ignored in this stub.
            var m = viewModel.GetType().GetMethod("On" + property + "Changed", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            m?.Invoke(viewModel, null);
            Javi(viewModel, property);
        }

        /// <summary>
        /// The SearchMode of [ServiceProperty] is never read. The service is looked up through
        /// MVVMContext.NadjiServis with the context set by Kontekst, whatever the mode. DevExpress
        /// uses the mode to choose between local and parent services.
        /// </summary>
        public static object Servis(object viewModel, Type tip)
        {
            object kontekst = null;
            Konteksti.TryGetValue(viewModel, out kontekst);
            return DevExpress.Utils.MVVM.MVVMContext.NadjiServis(kontekst as DevExpress.Utils.MVVM.MVVMContext, tip);
        }

        internal static void Javi(object viewModel, string ime)
        {
            if (viewModel == null || !Slusaoci.TryGetValue(viewModel, out var l)) return;
            foreach (var a in l.ToList()) a(ime);
        }

        internal static void Slusaj(object viewModel, Action<string> akcija) => Slusaoci.GetOrCreateValue(viewModel).Add(akcija);

        internal static void Kontekst(object viewModel, object kontekst)
        {
            Konteksti.Remove(viewModel);
            Konteksti.Add(viewModel, kontekst);
        }
    }
}
