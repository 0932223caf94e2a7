namespace FentaNia.Resx {
    /// <summary>
    ///   Klasa zasobu wymagająca wpisania, służąca do wyszukiwania zlokalizowanych ciągów itd.
    /// </summary>
    // Ta klasa została wygenerowana automatycznie za pomocą narzędzia StronglyTypedResourceBuilder
    // za pomocą narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć członka, edytuj plik ResX, a następnie ponownie uruchom narzędzie ResGen
    // z opcją /str lub ponownie utwórz projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppLang {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppLang() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FentaNia.Resx.AppLang", typeof(AppLang).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków przeszukiwania zasobów przy użyciu tej wymaganej klasy zasobów ciągu.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ABSTRAKTY {
            get {
                return ResourceManager.GetString("ABSTRAKTY", resourceCulture);
            }
        }
        
        internal static string AGENDA {
            get {
                return ResourceManager.GetString("AGENDA", resourceCulture);
            }
        }
        
        internal static string AGENDA_NAJBLIZSZE {
            get {
                return ResourceManager.GetString("AGENDA_NAJBLIZSZE", resourceCulture);
            }
        }
        
        internal static string AKCEPTUJ {
            get {
                return ResourceManager.GetString("AKCEPTUJ", resourceCulture);
            }
        }
        
        internal static string AKTYWNE_CHATY {
            get {
                return ResourceManager.GetString("AKTYWNE_CHATY", resourceCulture);
            }
        }
        
        internal static string ANKIETA_WYPELNIONA {
            get {
                return ResourceManager.GetString("ANKIETA_WYPELNIONA", resourceCulture);
            }
        }
        
        internal static string ANKIETA_ZABLOKOWANA {
            get {
                return ResourceManager.GetString("ANKIETA_ZABLOKOWANA", resourceCulture);
            }
        }
        
        internal static string ANKIETY {
            get {
                return ResourceManager.GetString("ANKIETY", resourceCulture);
            }
        }
        
        internal static string ANULUJ {
            get {
                return ResourceManager.GetString("ANULUJ", resourceCulture);
            }
        }
        
        internal static string BLAD_LOGOWANIA {
            get {
                return ResourceManager.GetString("BLAD_LOGOWANIA", resourceCulture);
            }
        }
        
        internal static string BLAD_ZMIANY_HASLA {
            get {
                return ResourceManager.GetString("BLAD_ZMIANY_HASLA", resourceCulture);
            }
        }
        
        internal static string BRAK_INTERNETU {
            get {
                return ResourceManager.GetString("BRAK_INTERNETU", resourceCulture);
            }
        }
        
        internal static string CZY_ANULOWAC_ANKIETE {
            get {
                return ResourceManager.GetString("CZY_ANULOWAC_ANKIETE", resourceCulture);
            }
        }
        
        internal static string CZY_ANULOWAC_SONDE {
            get {
                return ResourceManager.GetString("CZY_ANULOWAC_SONDE", resourceCulture);
            }
        }
        
        internal static string CZY_DODAC_ABSTRAKT_ULUBIONE {
            get {
                return ResourceManager.GetString("CZY_DODAC_ABSTRAKT_ULUBIONE", resourceCulture);
            }
        }
        
        internal static string CZY_DODAC_AGENDE_ULUBIONE {
            get {
                return ResourceManager.GetString("CZY_DODAC_AGENDE_ULUBIONE", resourceCulture);
            }
        }
        
        internal static string CZY_DODAC_IMPREZE {
            get {
                return ResourceManager.GetString("CZY_DODAC_IMPREZE", resourceCulture);
            }
        }
        
        internal static string CZY_DODAC_OCENE_AGENDY {
            get {
                return ResourceManager.GetString("CZY_DODAC_OCENE_AGENDY", resourceCulture);
            }
        }
        
        internal static string CZY_DODAC_PARTNERA_ULUBIONE {
            get {
                return ResourceManager.GetString("CZY_DODAC_PARTNERA_ULUBIONE", resourceCulture);
            }
        }
        
        internal static string CZY_DODAC_PRELEGENTA_ULUBIONE {
            get {
                return ResourceManager.GetString("CZY_DODAC_PRELEGENTA_ULUBIONE", resourceCulture);
            }
        }
        
        internal static string CZY_DODAC_SPONSORA_ULUBIONE {
            get {
                return ResourceManager.GetString("CZY_DODAC_SPONSORA_ULUBIONE", resourceCulture);
            }
        }
        
        internal static string CZY_DODAC_UCZESTNIK_ULUBIONE {
            get {
                return ResourceManager.GetString("CZY_DODAC_UCZESTNIK_ULUBIONE", resourceCulture);
            }
        }
        
        internal static string CZY_DODAC_WYSTAWCE_ULUBIONE {
            get {
                return ResourceManager.GetString("CZY_DODAC_WYSTAWCE_ULUBIONE", resourceCulture);
            }
        }
        
        internal static string CZY_OCENA_PRELEGENTA {
            get {
                return ResourceManager.GetString("CZY_OCENA_PRELEGENTA", resourceCulture);
            }
        }
        
        internal static string CZY_ODRZUCIC_ZAPROSZENIE_CHAT {
            get {
                return ResourceManager.GetString("CZY_ODRZUCIC_ZAPROSZENIE_CHAT", resourceCulture);
            }
        }
        
        internal static string CZY_USUNAC_ABSTRAKT_ULUBIONE {
            get {
                return ResourceManager.GetString("CZY_USUNAC_ABSTRAKT_ULUBIONE", resourceCulture);
            }
        }
        
        internal static string CZY_USUNAC_AGENDE_ULUBIONE {
            get {
                return ResourceManager.GetString("CZY_USUNAC_AGENDE_ULUBIONE", resourceCulture);
            }
        }
        
        internal static string CZY_USUNAC_IMPREZE {
            get {
                return ResourceManager.GetString("CZY_USUNAC_IMPREZE", resourceCulture);
            }
        }
        
        internal static string CZY_USUNAC_PARTNERA_ULUBIONE {
            get {
                return ResourceManager.GetString("CZY_USUNAC_PARTNERA_ULUBIONE", resourceCulture);
            }
        }
        
        internal static string CZY_USUNAC_PRELEGENTA_ULUBIONE {
            get {
                return ResourceManager.GetString("CZY_USUNAC_PRELEGENTA_ULUBIONE", resourceCulture);
            }
        }
        
        internal static string CZY_USUNAC_SPONSORA_ULUBIONE {
            get {
                return ResourceManager.GetString("CZY_USUNAC_SPONSORA_ULUBIONE", resourceCulture);
            }
        }
        
        internal static string CZY_USUNAC_UCZESTNIK_ULUBIONE {
            get {
                return ResourceManager.GetString("CZY_USUNAC_UCZESTNIK_ULUBIONE", resourceCulture);
            }
        }
        
        internal static string CZY_USUNAC_WYSTAWCE_ULUBIONE {
            get {
                return ResourceManager.GetString("CZY_USUNAC_WYSTAWCE_ULUBIONE", resourceCulture);
            }
        }
        
        internal static string CZY_ZAAKCEPTOWAC_ZAPROSZENIE_CHAT {
            get {
                return ResourceManager.GetString("CZY_ZAAKCEPTOWAC_ZAPROSZENIE_CHAT", resourceCulture);
            }
        }
        
        internal static string DANE_PODSTAWOWE {
            get {
                return ResourceManager.GetString("DANE_PODSTAWOWE", resourceCulture);
            }
        }
        
        internal static string DODAC_PYTANIE {
            get {
                return ResourceManager.GetString("DODAC_PYTANIE", resourceCulture);
            }
        }
        
        internal static string DODAC_TAKIE_SAMO_PYTANIE {
            get {
                return ResourceManager.GetString("DODAC_TAKIE_SAMO_PYTANIE", resourceCulture);
            }
        }
        
        internal static string DODAJ_DO_ULUBIONYCH {
            get {
                return ResourceManager.GetString("DODAJ_DO_ULUBIONYCH", resourceCulture);
            }
        }
        
        internal static string DODAJ_PYTANIE {
            get {
                return ResourceManager.GetString("DODAJ_PYTANIE", resourceCulture);
            }
        }
        
        internal static string DOSTEPNA_OD {
            get {
                return ResourceManager.GetString("DOSTEPNA_OD", resourceCulture);
            }
        }
        
        internal static string EDYCJA_PROFILU {
            get {
                return ResourceManager.GetString("EDYCJA_PROFILU", resourceCulture);
            }
        }
        
        internal static string EDYTUJ_PROFIL {
            get {
                return ResourceManager.GetString("EDYTUJ_PROFIL", resourceCulture);
            }
        }
        
        internal static string EDYTUJ_ZDJECIE {
            get {
                return ResourceManager.GetString("EDYTUJ_ZDJECIE", resourceCulture);
            }
        }
        
        internal static string HASLA_SIE_ROZNIA {
            get {
                return ResourceManager.GetString("HASLA_SIE_ROZNIA", resourceCulture);
            }
        }
        
        internal static string HASLO {
            get {
                return ResourceManager.GetString("HASLO", resourceCulture);
            }
        }
        
        internal static string HASLO_PUSTE {
            get {
                return ResourceManager.GetString("HASLO_PUSTE", resourceCulture);
            }
        }
        
        internal static string HASLO_ZMIENIONE {
            get {
                return ResourceManager.GetString("HASLO_ZMIENIONE", resourceCulture);
            }
        }
        
        internal static string HASLO_ZRESETOWANE {
            get {
                return ResourceManager.GetString("HASLO_ZRESETOWANE", resourceCulture);
            }
        }
        
        internal static string IMPREZY_TOWARZYSZACE {
            get {
                return ResourceManager.GetString("IMPREZY_TOWARZYSZACE", resourceCulture);
            }
        }
        
        internal static string INFORMACJE {
            get {
                return ResourceManager.GetString("INFORMACJE", resourceCulture);
            }
        }
        
        internal static string INSTYTUCJA {
            get {
                return ResourceManager.GetString("INSTYTUCJA", resourceCulture);
            }
        }
        
        internal static string INTERAKCJA {
            get {
                return ResourceManager.GetString("INTERAKCJA", resourceCulture);
            }
        }
        
        internal static string KATEGORIA {
            get {
                return ResourceManager.GetString("KATEGORIA", resourceCulture);
            }
        }
        
        internal static string KRAJ {
            get {
                return ResourceManager.GetString("KRAJ", resourceCulture);
            }
        }
        
        internal static string LISTA_ABSTRAKTOW {
            get {
                return ResourceManager.GetString("LISTA_ABSTRAKTOW", resourceCulture);
            }
        }
        
        internal static string LISTA_PYTAN {
            get {
                return ResourceManager.GetString("LISTA_PYTAN", resourceCulture);
            }
        }
        
        internal static string LISTA_UCZESTNIKOW {
            get {
                return ResourceManager.GetString("LISTA_UCZESTNIKOW", resourceCulture);
            }
        }
        
        internal static string LOGIN {
            get {
                return ResourceManager.GetString("LOGIN", resourceCulture);
            }
        }
        
        internal static string MODERATORZY {
            get {
                return ResourceManager.GetString("MODERATORZY", resourceCulture);
            }
        }
        
        internal static string MOJ_KALENDARZ {
            get {
                return ResourceManager.GetString("MOJ_KALENDARZ", resourceCulture);
            }
        }
        
        internal static string MOJE_ZAPROSZENIA {
            get {
                return ResourceManager.GetString("MOJE_ZAPROSZENIA", resourceCulture);
            }
        }
        
        internal static string NAPISZ_OCENE {
            get {
                return ResourceManager.GetString("NAPISZ_OCENE", resourceCulture);
            }
        }
        
        internal static string NAZWA_LUB_HASLO_PUSTE {
            get {
                return ResourceManager.GetString("NAZWA_LUB_HASLO_PUSTE", resourceCulture);
            }
        }
        
        internal static string NAZWA_LUB_HASLO_ZLE {
            get {
                return ResourceManager.GetString("NAZWA_LUB_HASLO_ZLE", resourceCulture);
            }
        }
        
        internal static string NIE {
            get {
                return ResourceManager.GetString("NIE", resourceCulture);
            }
        }
        
        internal static string NOTKA_BIO {
            get {
                return ResourceManager.GetString("NOTKA_BIO", resourceCulture);
            }
        }
        
        internal static string NOWE_HASLO {
            get {
                return ResourceManager.GetString("NOWE_HASLO", resourceCulture);
            }
        }
        
        internal static string OCEN_AGENDE {
            get {
                return ResourceManager.GetString("OCEN_AGENDE", resourceCulture);
            }
        }
        
        internal static string OCEN_PRELEGENTA {
            get {
                return ResourceManager.GetString("OCEN_PRELEGENTA", resourceCulture);
            }
        }
        
        internal static string ODRZUC {
            get {
                return ResourceManager.GetString("ODRZUC", resourceCulture);
            }
        }
        
        internal static string ODRZUCONE_ZAPROSZENIA {
            get {
                return ResourceManager.GetString("ODRZUCONE_ZAPROSZENIA", resourceCulture);
            }
        }
        
        internal static string OPCJONALNA_OCENA {
            get {
                return ResourceManager.GetString("OPCJONALNA_OCENA", resourceCulture);
            }
        }
        
        internal static string ORG_DODAC_ULUBIONE {
            get {
                return ResourceManager.GetString("ORG_DODAC_ULUBIONE", resourceCulture);
            }
        }
        
        internal static string ORG_USUNAC_ULUBIONE {
            get {
                return ResourceManager.GetString("ORG_USUNAC_ULUBIONE", resourceCulture);
            }
        }
        
        internal static string ORGANIZATORZY {
            get {
                return ResourceManager.GetString("ORGANIZATORZY", resourceCulture);
            }
        }
        
        internal static string PANEL_STARTOWY {
            get {
                return ResourceManager.GetString("PANEL_STARTOWY", resourceCulture);
            }
        }
        
        internal static string PARTNERZY {
            get {
                return ResourceManager.GetString("PARTNERZY", resourceCulture);
            }
        }
        
        internal static string PLAN_OBIEKTU {
            get {
                return ResourceManager.GetString("PLAN_OBIEKTU", resourceCulture);
            }
        }
        
        internal static string POBIERZ_PLIK_STRESZCZENIA {
            get {
                return ResourceManager.GetString("POBIERZ_PLIK_STRESZCZENIA", resourceCulture);
            }
        }
        
        internal static string PODGLAD_ABSTRAKTU {
            get {
                return ResourceManager.GetString("PODGLAD_ABSTRAKTU", resourceCulture);
            }
        }
        
        internal static string PODGLAD_AGENDY {
            get {
                return ResourceManager.GetString("PODGLAD_AGENDY", resourceCulture);
            }
        }
        
        internal static string PODGLAD_ORGANIZATORA {
            get {
                return ResourceManager.GetString("PODGLAD_ORGANIZATORA", resourceCulture);
            }
        }
        
        internal static string PODGLAD_PARTNERA {
            get {
                return ResourceManager.GetString("PODGLAD_PARTNERA", resourceCulture);
            }
        }
        
        internal static string PODGLAD_PRELEGENTA {
            get {
                return ResourceManager.GetString("PODGLAD_PRELEGENTA", resourceCulture);
            }
        }
        
        internal static string PODGLAD_SESJI {
            get {
                return ResourceManager.GetString("PODGLAD_SESJI", resourceCulture);
            }
        }
        
        internal static string PODGLAD_SPONSORA {
            get {
                return ResourceManager.GetString("PODGLAD_SPONSORA", resourceCulture);
            }
        }
        
        internal static string PODGLAD_UCZESTNIKA {
            get {
                return ResourceManager.GetString("PODGLAD_UCZESTNIKA", resourceCulture);
            }
        }
        
        internal static string PODGLAD_WYSTAWCY {
            get {
                return ResourceManager.GetString("PODGLAD_WYSTAWCY", resourceCulture);
            }
        }
        
        internal static string POKAZ_ID {
            get {
                return ResourceManager.GetString("POKAZ_ID", resourceCulture);
            }
        }
        
        internal static string POTWIERDZ_HASLO {
            get {
                return ResourceManager.GetString("POTWIERDZ_HASLO", resourceCulture);
            }
        }
        
        internal static string POWIADOMIENIA {
            get {
                return ResourceManager.GetString("POWIADOMIENIA", resourceCulture);
            }
        }
        
        internal static string POWIADOMIENIA_PUSH {
            get {
                return ResourceManager.GetString("POWIADOMIENIA_PUSH", resourceCulture);
            }
        }
        
        internal static string PRELEGENCI {
            get {
                return ResourceManager.GetString("PRELEGENCI", resourceCulture);
            }
        }
        
        internal static string PROGRAM_NAUKOWY {
            get {
                return ResourceManager.GetString("PROGRAM_NAUKOWY", resourceCulture);
            }
        }
        
        internal static string PROSZE_PODAC_EMAIL {
            get {
                return ResourceManager.GetString("PROSZE_PODAC_EMAIL", resourceCulture);
            }
        }
        
        internal static string PYTANIA {
            get {
                return ResourceManager.GetString("PYTANIA", resourceCulture);
            }
        }
        
        internal static string RESETUJ_HASLO {
            get {
                return ResourceManager.GetString("RESETUJ_HASLO", resourceCulture);
            }
        }
        
        internal static string SONDA_WYPELNIONA {
            get {
                return ResourceManager.GetString("SONDA_WYPELNIONA", resourceCulture);
            }
        }
        
        internal static string SONDA_ZABLOKOWANA {
            get {
                return ResourceManager.GetString("SONDA_ZABLOKOWANA", resourceCulture);
            }
        }
        
        internal static string SONDA_ZAPISANA {
            get {
                return ResourceManager.GetString("SONDA_ZAPISANA", resourceCulture);
            }
        }
        
        internal static string SONDY {
            get {
                return ResourceManager.GetString("SONDY", resourceCulture);
            }
        }
        
        internal static string SPONSORZY {
            get {
                return ResourceManager.GetString("SPONSORZY", resourceCulture);
            }
        }
        
        internal static string STANOWISKO {
            get {
                return ResourceManager.GetString("STANOWISKO", resourceCulture);
            }
        }
        
        internal static string TAGI {
            get {
                return ResourceManager.GetString("TAGI", resourceCulture);
            }
        }
        
        internal static string TAK {
            get {
                return ResourceManager.GetString("TAK", resourceCulture);
            }
        }
        
        internal static string TRWA_LOGOWANIE {
            get {
                return ResourceManager.GetString("TRWA_LOGOWANIE", resourceCulture);
            }
        }
        
        internal static string TWOJ_KOD {
            get {
                return ResourceManager.GetString("TWOJ_KOD", resourceCulture);
            }
        }
        
        internal static string UCZESTNICY {
            get {
                return ResourceManager.GetString("UCZESTNICY", resourceCulture);
            }
        }
        
        internal static string ULUBIONE {
            get {
                return ResourceManager.GetString("ULUBIONE", resourceCulture);
            }
        }
        
        internal static string USTAWIENIA_PRYWATNOSCI {
            get {
                return ResourceManager.GetString("USTAWIENIA_PRYWATNOSCI", resourceCulture);
            }
        }
        
        internal static string USUN_Z_ULUBIONYCH {
            get {
                return ResourceManager.GetString("USUN_Z_ULUBIONYCH", resourceCulture);
            }
        }
        
        internal static string UZYJ_DANYCH_DO_LOGOWANIA {
            get {
                return ResourceManager.GetString("UZYJ_DANYCH_DO_LOGOWANIA", resourceCulture);
            }
        }
        
        internal static string WIADOMOSC_ZAPROSZENIE {
            get {
                return ResourceManager.GetString("WIADOMOSC_ZAPROSZENIE", resourceCulture);
            }
        }
        
        internal static string WIDOCZNOSC_CHAT {
            get {
                return ResourceManager.GetString("WIDOCZNOSC_CHAT", resourceCulture);
            }
        }
        
        internal static string WIDOCZNOSC_NA_LISCIE {
            get {
                return ResourceManager.GetString("WIDOCZNOSC_NA_LISCIE", resourceCulture);
            }
        }
        
        internal static string WIDOCZNOSC_SPOTKANIA {
            get {
                return ResourceManager.GetString("WIDOCZNOSC_SPOTKANIA", resourceCulture);
            }
        }
        
        internal static string WPISZ_ODPOWIEDZ {
            get {
                return ResourceManager.GetString("WPISZ_ODPOWIEDZ", resourceCulture);
            }
        }
        
        internal static string WPISZ_WIADOMOSC {
            get {
                return ResourceManager.GetString("WPISZ_WIADOMOSC", resourceCulture);
            }
        }
        
        internal static string WPROWADZ_NOWE_HASLO {
            get {
                return ResourceManager.GetString("WPROWADZ_NOWE_HASLO", resourceCulture);
            }
        }
        
        internal static string WPROWADZ_PYTANIE {
            get {
                return ResourceManager.GetString("WPROWADZ_PYTANIE", resourceCulture);
            }
        }
        
        internal static string WPROWADZ_TEKST_PONIZEJ {
            get {
                return ResourceManager.GetString("WPROWADZ_TEKST_PONIZEJ", resourceCulture);
            }
        }
        
        internal static string WYBIERZ_JEZYK {
            get {
                return ResourceManager.GetString("WYBIERZ_JEZYK", resourceCulture);
            }
        }
        
        internal static string WYBIERZ_OCENE {
            get {
                return ResourceManager.GetString("WYBIERZ_OCENE", resourceCulture);
            }
        }
        
        internal static string WYBIERZ_OPCJE {
            get {
                return ResourceManager.GetString("WYBIERZ_OPCJE", resourceCulture);
            }
        }
        
        internal static string WYLOGUJ {
            get {
                return ResourceManager.GetString("WYLOGUJ", resourceCulture);
            }
        }
        
        internal static string WYNIK_LICZBOWY {
            get {
                return ResourceManager.GetString("WYNIK_LICZBOWY", resourceCulture);
            }
        }
        
        internal static string WYNIK_PROCENTOWY {
            get {
                return ResourceManager.GetString("WYNIK_PROCENTOWY", resourceCulture);
            }
        }
        
        internal static string WYNIKI_SONDY {
            get {
                return ResourceManager.GetString("WYNIKI_SONDY", resourceCulture);
            }
        }
        
        internal static string WYNIKI_ZAPISANE {
            get {
                return ResourceManager.GetString("WYNIKI_ZAPISANE", resourceCulture);
            }
        }
        
        internal static string WYSLIJ_ZAPROSZENIE {
            get {
                return ResourceManager.GetString("WYSLIJ_ZAPROSZENIE", resourceCulture);
            }
        }
        
        internal static string WYSTAWCY {
            get {
                return ResourceManager.GetString("WYSTAWCY", resourceCulture);
            }
        }
        
        internal static string WYSZUKAJ {
            get {
                return ResourceManager.GetString("WYSZUKAJ", resourceCulture);
            }
        }
        
        internal static string WYSZUKAJ_ABSTRAKT {
            get {
                return ResourceManager.GetString("WYSZUKAJ_ABSTRAKT", resourceCulture);
            }
        }
        
        internal static string WYSZUKAJ_PO_NAZWISKU {
            get {
                return ResourceManager.GetString("WYSZUKAJ_PO_NAZWISKU", resourceCulture);
            }
        }
        
        internal static string ZADAJ_PYTANIE {
            get {
                return ResourceManager.GetString("ZADAJ_PYTANIE", resourceCulture);
            }
        }
        
        internal static string ZADAWANIE_PYTAN {
            get {
                return ResourceManager.GetString("ZADAWANIE_PYTAN", resourceCulture);
            }
        }
        
        internal static string ZALOGUJ {
            get {
                return ResourceManager.GetString("ZALOGUJ", resourceCulture);
            }
        }
        
        internal static string ZAPAMIETAJ_MNIE {
            get {
                return ResourceManager.GetString("ZAPAMIETAJ_MNIE", resourceCulture);
            }
        }
        
        internal static string ZAPISZ {
            get {
                return ResourceManager.GetString("ZAPISZ", resourceCulture);
            }
        }
        
        internal static string ZAPISZ_OCENE {
            get {
                return ResourceManager.GetString("ZAPISZ_OCENE", resourceCulture);
            }
        }
        
        internal static string ZAPISZ_ZMIANY {
            get {
                return ResourceManager.GetString("ZAPISZ_ZMIANY", resourceCulture);
            }
        }
        
        internal static string ZAPOMNIALEM_HASLA {
            get {
                return ResourceManager.GetString("ZAPOMNIALEM_HASLA", resourceCulture);
            }
        }
        
        internal static string ZAPROSZENIA_DLA_MNIE {
            get {
                return ResourceManager.GetString("ZAPROSZENIA_DLA_MNIE", resourceCulture);
            }
        }
        
        internal static string ZMIANA_HASLA {
            get {
                return ResourceManager.GetString("ZMIANA_HASLA", resourceCulture);
            }
        }
        
        internal static string ZMIANY_PROFIL_ZAPISANE {
            get {
                return ResourceManager.GetString("ZMIANY_PROFIL_ZAPISANE", resourceCulture);
            }
        }
        
        internal static string ZMIEN_HASLO {
            get {
                return ResourceManager.GetString("ZMIEN_HASLO", resourceCulture);
            }
        }
    }
}
