<%@ WebService Class="TelneTiaServer.UserPreferences, TelneTiaServer" %>
