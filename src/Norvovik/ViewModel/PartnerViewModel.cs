/*
 * Holds one partner's details for data binding. Every setter stores the value and raises
 * PropertyChanged with the property's own name, supplied through CallerMemberName, even when the
 * value has not changed.
 */
namespace Norvovik.ViewModel;

using System.ComponentModel;
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.ComponentModel;

public class PartnerViewModel: INotifyPropertyChanged {

	private string _sifra;
	public string Sifra
	{
		get => _sifra;
		set {
			_sifra = value;
			OnPropertyChanged();
		}
	}

	private string _naziv;
	public string Naziv
	{
		get => _naziv;
		set {
			_naziv = value;
			OnPropertyChanged();
		}
	}

	private string _mesto;
	public string Mesto
	{
		get => _mesto;
		set {
			_mesto = value;
			OnPropertyChanged();
		}
	}

	private string _adresa;
	public string Adresa
	{
		get => _adresa;
		set {
			_adresa = value;
			OnPropertyChanged();
		}
	}

	private string _pib;
	public string Pib
	{
		get => _pib;
		set {
			_pib = value;
			OnPropertyChanged();
		}
	}

	private string _ziroRacun;
	public string ZiroRacun
	{
		get => _ziroRacun;
		set {
			_ziroRacun = value;
			OnPropertyChanged();
		}
	}

	private string _pdvBroj;
	/// <summary>
	/// KontoTroska is backed by _kontoTroska, declared below it, while _pdvBroj above belongs to
	/// PdvBroj.
	/// </summary>
	public string KontoTroska
	{
		get => _kontoTroska;
		set {
			_kontoTroska = value;
			OnPropertyChanged();
		}
	}

	private string _kontoTroska;

	public string PdvBroj
	{
		get => _pdvBroj;
		set {
			_pdvBroj = value;
			OnPropertyChanged();
		}
	}

	public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	/// The null-conditional invoke does nothing when no handler is attached, so raising before
	/// anything binds is harmless.
	/// </summary>
	protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
