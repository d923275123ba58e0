// Stand-in for DevExpress.Utils.MVVM (MVVMContext and its fluent API; not served here), as far as 003
// View/VirmanView uses it. SetBinding keeps an editor property and a view-model property in step both
// ways; BindCommand runs a view-model method from a bar item and enables the item by its Can... method.
// Services: a registered message box service, else the defaults (MessageBox; a document manager that
// opens the named view in a Form and hands it the view model).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.XtraBars;

namespace DevExpress.Utils.MVVM.Services
{
    public enum DefaultMessageBoxServiceType { Default, XtraMessageBox }
}

namespace DevExpress.Utils.MVVM
{
    using DevExpress.Utils.MVVM.Services;

    public class RegistrationExpression
    {
        internal Type TipServisa { get; private set; }
        internal object Servis { get; private set; }

        /// <summary>
        /// The key, yieldToParent and type arguments are ignored in this stub, and every
        /// registration gives the plain WinForms MessageBox service, whereas DevExpress uses the
        /// type argument to choose between its XtraMessageBox and the standard box.
        /// </summary>
        public static RegistrationExpression RegisterMessageBoxService(string key, bool yieldToParent, DefaultMessageBoxServiceType type) =>
            new RegistrationExpression { TipServisa = typeof(IMessageBoxService), Servis = new ServisPoruka() };
    }

    public class RegistrationExpressionCollection
    {
        internal List<RegistrationExpression> Lista { get; } = new List<RegistrationExpression>();

        public void Add(RegistrationExpression expression) => Lista.Add(expression);
    }

    public class MVVMContext : Component, ISupportInitialize
    {
        private object _viewModel;

        public MVVMContext()
        {
        }

        public MVVMContext(IContainer container)
        {
            container?.Add(this);
        }

        public ContainerControl ContainerControl { get; set; }
        public Type ViewModelType { get; set; }
        public RegistrationExpressionCollection RegistrationExpressions { get; } = new RegistrationExpressionCollection();

        /// <summary>The view model: the one given by the document manager, or a new one of ViewModelType.</summary>
        internal object ViewModel
        {
            get
            {
                if (_viewModel == null && ViewModelType != null) PostaviModel(ViewModelSource.Create(ViewModelType));
                return _viewModel;
            }
        }

        internal void PostaviModel(object vm)
        {
            _viewModel = vm;
            if (vm != null) POCOPomoc.Kontekst(vm, this);
        }

        public MVVMContextFluentAPI<TViewModel> OfType<TViewModel>() where TViewModel : class =>
            new MVVMContextFluentAPI<TViewModel>(this);

        internal static object NadjiServis(MVVMContext kontekst, Type tip)
        {
            var reg = kontekst?.RegistrationExpressions.Lista.FirstOrDefault(r => tip.IsAssignableFrom(r.TipServisa));
            if (reg != null) return reg.Servis;
            if (tip == typeof(IMessageBoxService)) return new ServisPoruka();
            if (tip == typeof(IDocumentManagerService)) return new ServisDokumenata(kontekst?.ContainerControl);
            return null;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class MVVMContextFluentAPI<TViewModel> where TViewModel : class
    {
        private readonly MVVMContext _kontekst;

        internal MVVMContextFluentAPI(MVVMContext kontekst) => _kontekst = kontekst;

        private TViewModel Model => _kontekst.ViewModel as TViewModel;

        private static string Ime(LambdaExpression e)
        {
            var telo = e.Body;
            while (telo is UnaryExpression u && (u.NodeType == ExpressionType.Convert || u.NodeType == ExpressionType.ConvertChecked)) telo = u.Operand;
            return (telo as MemberExpression)?.Member.Name ?? throw new ArgumentException("Expected a property: " + e);
        }

        /// <summary>Keeps target's property and the view model's property in step, both ways.</summary>
        public void SetBinding<TTarget, TValue>(TTarget target, Expression<Func<TTarget, TValue>> targetPropertyExpression,
            Expression<Func<TViewModel, TValue>> propertyExpression) where TTarget : class
        {
            var vm = Model;
            if (vm == null) return;
            var svojstvoCilja = typeof(TTarget).GetProperty(Ime(targetPropertyExpression)) ?? target.GetType().GetProperty(Ime(targetPropertyExpression));
            var ime = Ime(propertyExpression);
            var svojstvoModela = vm.GetType().GetProperty(ime, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (svojstvoCilja == null || svojstvoModela == null) return;
            bool radim = false;

            void UCilj()
            {
                if (radim) return;
                radim = true;
                try { svojstvoCilja.SetValue(target, Pretvaranje.U(svojstvoModela.GetValue(vm), svojstvoCilja.PropertyType)); }
                finally { radim = false; }
            }

            void UModel()
            {
                if (radim || !svojstvoModela.CanWrite) return;
                radim = true;
                try { svojstvoModela.SetValue(vm, Pretvaranje.U(svojstvoCilja.GetValue(target), svojstvoModela.PropertyType)); }
                catch (Exception) { }
                finally { radim = false; }
            }

            UCilj();
            POCOPomoc.Slusaj(vm, p => { if (p == ime) UCilj(); });
            var dogadjaj = target.GetType().GetEvent(svojstvoCilja.Name + "Changed");
            if (dogadjaj != null && dogadjaj.EventHandlerType == typeof(EventHandler))
                dogadjaj.AddEventHandler(target, new EventHandler((s, e) => UModel()));
        }

        /// <summary>A click on the item runs the method; the item is enabled while Can&lt;method&gt; returns true.</summary>
        public void BindCommand(BarItem item, Expression<Action<TViewModel>> commandSelector)
        {
            var vm = Model;
            if (vm == null || !(commandSelector.Body is MethodCallExpression mc)) return;
            var akcija = commandSelector.Compile();
            var moze = vm.GetType().GetMethod("Can" + mc.Method.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
            void Proveri()
            {
                if (moze != null && moze.ReturnType == typeof(bool)) item.Enabled = (bool)moze.Invoke(vm, null);
            }
            item.Klik += (s, e) =>
            {
                Proveri();
                if (item.Enabled) akcija(vm);
            };
            POCOPomoc.Slusaj(vm, p => Proveri());
            Proveri();
        }
    }

    internal static class Pretvaranje
    {
        public static object U(object v, Type tip)
        {
            if (tip == typeof(object)) return v;
            var osnovni = Nullable.GetUnderlyingType(tip) ?? tip;
            if (v == null || v == DBNull.Value || (v is string s && s.Length == 0 && osnovni != typeof(string)))
                return tip.IsValueType && Nullable.GetUnderlyingType(tip) == null ? Activator.CreateInstance(tip) : null;
            if (osnovni.IsInstanceOfType(v)) return v;
            if (v is DateTime d)
            {
                var iz = osnovni.GetMethod("FromDateTime", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(DateTime) }, null);
                if (iz != null) return iz.Invoke(null, new object[] { d });
            }
            if (osnovni == typeof(string)) return Convert.ToString(v, System.Globalization.CultureInfo.CurrentCulture);
            if (v is IConvertible) return Convert.ChangeType(v, osnovni, System.Globalization.CultureInfo.CurrentCulture);
            var konv = TypeDescriptor.GetConverter(osnovni);
            return konv.CanConvertFrom(v.GetType()) ? konv.ConvertFrom(v) : v;
        }
    }

    internal sealed class ServisPoruka : IMessageBoxService
    {
        public MessageResult ShowMessage(string messageBoxText, string caption, MessageButton button, MessageIcon icon)
        {
            var dugmad = button == MessageButton.YesNo ? MessageBoxButtons.YesNo
                : button == MessageButton.YesNoCancel ? MessageBoxButtons.YesNoCancel
                : button == MessageButton.OKCancel ? MessageBoxButtons.OKCancel
                : MessageBoxButtons.OK;
            var ikona = icon == MessageIcon.Error ? MessageBoxIcon.Error
                : icon == MessageIcon.Question ? MessageBoxIcon.Question
                : icon == MessageIcon.Warning ? MessageBoxIcon.Warning
                : icon == MessageIcon.Information ? MessageBoxIcon.Information
                : MessageBoxIcon.None;
            switch (MessageBox.Show(messageBoxText, caption, dugmad, ikona))
            {
                case DialogResult.Yes: return MessageResult.Yes;
                case DialogResult.No: return MessageResult.No;
                case DialogResult.Cancel: return MessageResult.Cancel;
                case DialogResult.OK: return MessageResult.OK;
                default: return MessageResult.None;
            }
        }
    }

    /// <summary>Finds the view class by name, gives its MVVMContext the view model and shows it in a Form.</summary>
    internal sealed class ServisDokumenata : IDocumentManagerService
    {
        private readonly Control _vlasnik;

        public ServisDokumenata(Control vlasnik) => _vlasnik = vlasnik;

        public IDocument CreateDocument(string documentType, object viewModel)
        {
            var tip = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null).ToArray(); } })
                .FirstOrDefault(t => t.Name == documentType && typeof(Control).IsAssignableFrom(t) && !t.IsAbstract);
            if (tip == null) throw new InvalidOperationException("View not found: " + documentType);
            var pogled = (Control)Activator.CreateInstance(tip, true);
            foreach (var f in tip.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Where(f => f.FieldType == typeof(MVVMContext)))
                ((MVVMContext)f.GetValue(pogled))?.PostaviModel(viewModel);
            return new Dokument(pogled, _vlasnik?.FindForm());
        }

        private sealed class Dokument : IDocument
        {
            private readonly Form _forma;
            private readonly Form _vlasnik;

            public Dokument(Control pogled, Form vlasnik)
            {
                _vlasnik = vlasnik;
                _forma = new Form { ClientSize = pogled.Size, StartPosition = FormStartPosition.CenterParent };
                pogled.Dock = DockStyle.Fill;
                _forma.Controls.Add(pogled);
            }

            public object Title
            {
                get => _forma.Text;
                set => _forma.Text = Convert.ToString(value);
            }

            public bool DestroyOnClose { get; set; } = true;

            public void Show()
            {
                if (!DestroyOnClose) _forma.FormClosing += (s, e) => { e.Cancel = true; _forma.Hide(); };
                if (_vlasnik != null) _forma.Show(_vlasnik);
                else _forma.Show();
            }
        }
    }
}
